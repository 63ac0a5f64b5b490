// The parts of the scenes that Unity would load, built from the game's scripts; the example and the
// tests share them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // Objects are tagged with their names, so "Player" is the player.
    public static GameObject Make(string name, float x = 0, float z = 0, bool active = true)
    {
        var go = new GameObject(name) { tag = name };
        go.transform.position = new Vector3(x, 0, z);
        go.SetActive(active);
        return go;
    }

    // Six locked level buttons, each with its lock icon as child 0, and a hidden loading panel.
    public static MissionFourSelection Menu()
    {
        var menu = Make("Menu").AddComponent<MissionFourSelection>();
        menu.gameObject.AddComponent<AudioSource>();
        menu.loading = Make("Loading", 0, 0, false);
        menu.levelsContent = Enumerable.Range(1, 6).Select(i => Make("Level " + i)).ToArray();
        foreach (var button in menu.levelsContent)
        {
            button.AddComponent<Button>().interactable = false;
            Make("Lock").transform.SetParent(button.transform);
        }
        return menu;
    }

    public static GameObject FailedPanel() => Make("GameManager").AddComponent<GameManager>().levelFailed = Make("LevelFailed", 0, 0, false);

    public static Objective Goal(ObjectiveTypes type, params GameObject[] objects) =>
        new Objective { type = type, AsociatedObjects = objects.Select(o => new AssociatedObject { AObject = o }).ToArray() };

    // The level at the index chosen in the menu.
    public static ObjectiveHandler Level(Action completed, params Objective[] objectives)
    {
        var handler = Make("Objectives").AddComponent<ObjectiveHandler>();
        handler.Levels = new Level[20];
        handler.Levels[GlobalScripts.CurrLevelIndex] = new Level { All = objectives };
        handler.LevelComplete.AddListener(completed);
        return handler;
    }

    // An enemy soldier on a path, with a gun and a ragdoll to leave behind.
    public static EnemyShoot Enemy(float z, bool active = true)
    {
        var go = Make("Enemy", 0, z, active);
        go.AddComponent<hoMove>();
        go.AddComponent<bl_MiniMapItem>();
        var enemy = go.AddComponent<EnemyShoot>();
        enemy.anim = go.AddComponent<Animator>();
        enemy.Gun = Make("Gun");
        enemy.Gun.AddComponent<WeaponLauncher>();
        enemy.WeaponLists = new[] { enemy.Gun };
        enemy.DeadAI = Make("Ragdoll");
        Make("Bone").AddComponent<Rigidbody>().transform.SetParent(enemy.DeadAI.transform);
        return enemy;
    }
}
