/*
 * Runs a mission's level-select menu. On start it reads the saved "Tank4" unlock count and clamps
 * it to 1..5. Each frame it enables that many level buttons. Each level button plays a click
 * sound, shows the loading object, stores a level index in GlobalScripts.CurrLevelIndex and loads
 * a scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionFourSelection : MonoBehaviour {

    public GameObject loading;
    public AudioClip buttonSound;
    public int levelOpen;
    public GameObject[] levelsContent;

    void Start()
    {
        print("Open Tanks4 Level: " + PlayerPrefs.GetInt("Tank4"));

        // A missing or zero key reads as 0, so this keeps at least the first level unlocked and
        // saves that value.
        if (PlayerPrefs.GetInt("Tank4") <= 0)
        {
            PlayerPrefs.SetInt("Tank4", 1);
        }

        // The cap of 5 means the sixth entry is never enabled by Update's loop. levelsContent
        // needs at least five entries, or indexing past its end throws.
        if (PlayerPrefs.GetInt("Tank4") >= 5)
        {
            PlayerPrefs.SetInt("Tank4", 5);
        }

        levelOpen = PlayerPrefs.GetInt("Tank4");
    }

    void Update()
    {
        for (int i = 0; i < levelOpen; i++)
        {
            levelsContent[i].transform.GetComponent<Button>().interactable = true;
            // Hides child 0 of each unlocked entry.
            levelsContent[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    public void OnBtnBack()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonSound);
        // Loads the scene whose build index is one below the current one.
        Application.LoadLevel(Application.loadedLevel - 1);
    }

    public void OnBtnLevel1()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonSound);
        OnLoading();
        // Levels 1–5 use indices 15–19 and share "The City 1". The index is set before LoadScene
        // so it is in place when that scene loads.
        GlobalScripts.CurrLevelIndex = 15;
        UnityEngine.SceneManagement.SceneManager.LoadScene("The City 1");
    }

    public void OnBtnLevel2()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonSound);
        OnLoading();
        GlobalScripts.CurrLevelIndex = 16;
        UnityEngine.SceneManagement.SceneManager.LoadScene("The City 1");
    }

    public void OnBtnLevel3()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonSound);
        OnLoading();
        GlobalScripts.CurrLevelIndex = 17;
        UnityEngine.SceneManagement.SceneManager.LoadScene("The City 1");
    }

    public void OnBtnLevel4()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonSound);
        OnLoading();
        GlobalScripts.CurrLevelIndex = 18;
        UnityEngine.SceneManagement.SceneManager.LoadScene("The City 1");
    }

    public void OnBtnLevel5()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonSound);
        OnLoading();
        GlobalScripts.CurrLevelIndex = 19;
        UnityEngine.SceneManagement.SceneManager.LoadScene("The City 1");
    }

    public void OnBtnLevel6()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonSound);
        OnLoading();
        // Unlike the other buttons, this one uses index 5 and the scene "The City 3".
        GlobalScripts.CurrLevelIndex = 5;
        UnityEngine.SceneManagement.SceneManager.LoadScene("The City 3");
    }

    //Loading!!!
    public void OnLoading()
    {
        loading.SetActive(true);
    }
}
