/*
 * Level-complete dialog. On start it passes the time left and three thresholds to
 * StarClass.SetStars for the cleared level, then lights that level's stored star count. Next
 * reloads the Level1 scene, or the main menu once past level 10, and Home may show an ad before
 * returning to the menu.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameCompleteScript : MonoBehaviour
{
    public GameObject[] stars;
    private GameObject music;
    private float star1 = 100;
    private float star2 = 70;
    private float star3 = 50;
    // Use this for initialization
    void Start()
    {
        music = GameObject.FindGameObjectWithTag("Music");
        // ShowGameComplete has already advanced CurrentLevel, so the level just cleared is one less.
        int lvl = PlayerPrefs.GetInt("CurrentLevel") - 1;
        float levelTime = GameplayScript.currentTime;
        StarClass.SetStars(lvl, levelTime, star1, star2, star3);

        int lvll = lvl;
        int starscurrent = PlayerPrefs.GetInt("level" + lvll + "stars");
        print(starscurrent);
        // A missing key reads as 0 and lights no stars; the stored count must not exceed the
        // length of the stars array.
        for (int i = 0; i < starscurrent; i++)
        {
            stars[i].SetActive(true);
        }

    }

    public void NextButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Time.timeScale = 1f;
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
        // CurrentLevel was already advanced, so after clearing level 10 it is 11 and the main menu
        // loads; GameplayScript.Awake picks the level shown inside Level1.
        if (currentLevel <= 10)
        {
            Application.LoadLevel("Level1");
        }
        else
        {
            Application.LoadLevel("MainMenu");
        }
    }
    public void HomeButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        Destroy(music);
        Time.timeScale = 1f;
        BGScript.BGG = true;
        Application.LoadLevel("MainMenu");
    }
}
