/*
 * Shows the level-failed object after a delay through a timed Invoke; Awake stores the latest
 * instance in a static field.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public GameObject levelFailed;

    void Awake()
    {
        instance = this;
    }

    public void OnFailAfter(float seconds)
    {
        Invoke("OnFail", seconds);
    }

    void OnFail()
    {
        levelFailed.SetActive(true);
    }
}
