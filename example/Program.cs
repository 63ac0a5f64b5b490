// Plays the engine's part: builds the scenes that Unity would load from the game's scripts, runs
// their frames, and delivers contacts and hits as the engine's physics would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static ObjectiveTypes;
using static Scenes;

const float Frame = 1f / 30;

// The menu scene, at scene index 1.
Application.loadedLevel = 1;
var menu = Menu();
Engine.Step(Frame);
Console.WriteLine("Unlocked: " + string.Join(", ", menu.levelsContent.Where(b => b.GetComponent<Button>().interactable).Select(b => b.name)));
menu.OnBtnLevel1();
Console.WriteLine($"The menu asks for \"{SceneManager.loadedScene}\" at level index {GlobalScripts.CurrLevelIndex}");
if (SceneManager.loadedScene != "The City 1") return;

// "The City 1": reach a checkpoint, then kill the enemy soldier that it brings out.
Engine.Clear();
var failed = FailedPanel();
var player = Make("Player");
var playerBody = player.AddComponent<Collider>();
var health = player.AddComponent<DamageManager>();
health.HealthBar = Make("HealthBar").AddComponent<Image>();
player.AddComponent<CollisionCheck>();
player.AddComponent<Animator>();
var checkpoint = Make("CheckPoint", 0, 10);
checkpoint.AddComponent<CheckPoint>();
var enemy = Enemy(60, false);
enemy.gameObject.AddComponent<DamageManager>();
var enemyGun = enemy.Gun.GetComponent<WeaponLauncher>();
var complete = Make("LevelComplete", 0, 0, false);
Level(() => complete.SetActive(true), Goal(ReachCheckpoint, checkpoint), Goal(KillEnemies, enemy.gameObject))
    .Levels[GlobalScripts.CurrLevelIndex].All[0].AsociatedObjects[0].DisableOnNext = true;

var armedCar = Make("ArmedCar", 30, 30).AddComponent<CarWeaponlauncherController>();
var carGun = (armedCar.fireweapon = Make("CarLauncher")).AddComponent<WeaponLauncher>();
var flyingCar = Make("FlyingCar").AddComponent<Carflycontroler>();
Engine.Step(Frame);
Carflycontroler.car_trans_check = true;

// The player walks to the checkpoint, then toward the enemy, hitting it twice a second within 25
// units; each of the enemy's shots hits the player.
int frame = 0, hitsTaken = 0;
while (++frame <= 600 && !complete.activeSelf && !failed.activeSelf)
{
    var target = (checkpoint.activeSelf ? checkpoint : enemy.gameObject).transform.position;
    float distance = Vector3.Distance(player.transform.position, target);
    if (checkpoint.activeSelf || distance > 20) player.transform.position = Vector3.MoveTowards(player.transform.position, target, 5 * Frame);
    if (checkpoint.activeSelf && distance < 0.5f) checkpoint.SendMessage("OnTriggerEnter", playerBody);
    if (!checkpoint.activeSelf && distance < 25 && frame % 15 == 0) enemy.gameObject.SendMessage("ApplyDamage", 25);
    for (; hitsTaken < enemyGun.shots; hitsTaken++) player.SendMessage("ApplyDamage", 1);
    Engine.Step(Frame);
}

Console.WriteLine($"After {frame * Frame:F1}s: checkpoint reached {!checkpoint.activeSelf}, enemy killed {enemy.dead}");
Console.WriteLine($"Shots fired: enemy {enemyGun.shots}, armed car {carGun.shots}; player's health bar {health.HealthBar.fillAmount:F2}");
Console.WriteLine($"Flying car at {flyingCar.transform.position}");
Console.WriteLine(complete.activeSelf ? "Level completed" : failed.activeSelf ? "Level failed" : "Level still running");
