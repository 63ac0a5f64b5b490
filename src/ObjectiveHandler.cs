/*
 * Steps through a level's objectives in order, where each level lists objectives with their type
 * and the objects they show. Start picks the level by GlobalScripts.CurrLevelIndex and shows the
 * first objective's objects. Progressed, called by checkpoints and by EnemyKilled, hides the
 * objects marked DisableOnNext, moves current forward, and then shows the next objective or fires
 * LevelComplete. Awake sets the static instance that other scripts call through.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class AssociatedObject
{
    public bool DisableOnNext;
    public GameObject AObject;
}

[System.Serializable]
public class Objective
{
    public ObjectiveTypes type;
    public AssociatedObject[] AsociatedObjects;
}

[System.Serializable]
public class Level
{
    public Objective[] All;
}

public enum ObjectiveTypes
{
    ReachCheckpoint,
    KillEnemies
}

public class ObjectiveHandler : MonoBehaviour
{
    public static ObjectiveHandler instance;

    public Level[] Levels;
    public UnityEvent LevelComplete = new UnityEvent();

    Objective[] objectives;
    int current;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Levels 1 to 5 share one scene, so the menu's index picks the level played.
        objectives = Levels[GlobalScripts.CurrLevelIndex].All;
        Show();
    }

    public void Progressed()
    {
        foreach (AssociatedObject a in objectives[current].AsociatedObjects)
        {
            if (a.DisableOnNext)
            {
                a.AObject.SetActive(false);
            }
        }

        current++;
        // With two objectives, the second Progressed call leaves current at 2, so LevelComplete
        // fires instead of Show.
        if (current < objectives.Length)
        {
            Show();
        }
        else
        {
            LevelComplete.Invoke();
        }
    }

    // Moves on when the current objective is a kill objective and none of its enemies is left.
    public void EnemyKilled()
    {
        if (current >= objectives.Length || objectives[current].type != ObjectiveTypes.KillEnemies)
        {
            return;
        }
        foreach (AssociatedObject a in objectives[current].AsociatedObjects)
        {
            // Any still active enemy keeps the objective open, and empty slots are ignored.
            if (a.AObject && a.AObject.activeInHierarchy)
            {
                return;
            }
        }
        Progressed();
    }

    void Show()
    {
        foreach (AssociatedObject a in objectives[current].AsociatedObjects)
        {
            a.AObject.SetActive(true);
        }
    }
}
