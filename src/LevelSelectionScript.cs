/*
 * Shows which levels are unlocked and lets the player pick one. Start locks all ten entries, then
 * unlocks the first totalLevels. A level button stores CurrentLevel one-based and shows only that
 * level's LVL and BButton entries, with the play button only when the level is unlocked. Play
 * shows the Loading image, shows an interstitial at half a second and loads Level1 at one second.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelSelectionScript : MonoBehaviour
{
    public GameObject[] locks;
    public GameObject[] LVL;
    public GameObject[] BButton;
    public GameObject[] Stars;
    int lvl;
    public GameObject playbtn;
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1f;
        int lvl = PlayerPrefs.GetInt("CurrentLevel");
        int starscurrent = PlayerPrefs.GetInt("level" + lvl + "stars");
        int totalLevels = PlayerPrefs.GetInt("totalLevels",1);
        // Example: totalLevels 3 leaves locks 0 to 2 open and 3 to 9 locked; locks needs ten
        // entries.
        for (int i = 0; i < 10; i++)
        {
            locks[i].SetActive(true);
        }
        for (int i = 0; i < totalLevels; i++)
        {
            locks[i].SetActive(false);
        }
    }
    public void LevelButtonClicked(int level)
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // CurrentLevel is written even for a locked level; only the play button is withheld.
        PlayerPrefs.SetInt("CurrentLevel", level + 1);
        int Total = PlayerPrefs.GetInt("totalLevels", 1);
        lvl = PlayerPrefs.GetInt("CurrentLevel", 1);
        if (lvl <= Total)
        {
            playbtn.SetActive(true);
        }
        else
        {
            playbtn.SetActive(false);
        }
        for (int i = 0; i < 10; i++)
        {
            LVL[i].SetActive(false);
        }

        lvl = lvl - 1;
        LVL[lvl].gameObject.SetActive(true);

        for (int i = 0; i < 10; i++)
        {
            BButton[i].SetActive(false);
        }
        BButton[lvl].gameObject.SetActive(true);
    }
    public void playbtnclick()
    {
        GameObject.Find("Loading").GetComponent<Image>().enabled = true;
        Invoke("AdsCalling", 0.5f);
        Invoke("nextLevelCalling", 1f);
    }
    void nextLevelCalling()
    {
        Application.LoadLevel("Level1");
    }
    void AdsCalling()
    {
        FindObjectOfType<AdsCalling>().ShowInterstialAd();
    }
    public void BackButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Application.LoadLevel("BusSelection");
    }
}
