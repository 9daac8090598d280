/*
 * Runs a gameplay scene. It picks the level layout, bus start position and time limit from
 * PlayerPrefs, counts down the clock, and drives the completion and failure sequences that other
 * scripts trigger. GameFailforAdsCalling and GameCompleteforAdsCalling each show a banner, then a
 * please-wait panel at one second, then at two seconds an interstitial ad together with
 * ShowGameOver or ShowGameComplete. Those two move the level's pending 'crash' cash into UserCash,
 * play a sound and show a dialog; completion also advances CurrentLevel, unlocks the next level
 * and adds a reward based on the scene name. The static flags isGameStarted and isGameComplete
 * gate the clock.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameplayScript : MonoBehaviour
{

    public GameObject[] GameButtons;
    /// <summary>
    /// 1-based bus number from SelectedBus; it picks the matching child of this level's parking
    /// position.
    /// </summary>
    private int currentBus = 1;
    public static bool isGameStarted;
    public static bool isGameComplete;
   public GameObject start;
    public GameObject vide;
	public GameObject[] failanim;
	public GameObject[] companim;
    public Text TimeText;
    public Text LevelText;
    public static bool timeMode;
    /// <summary>
    /// Time limit in seconds for each level, indexed by level minus one like Levels and
    /// LevelBusPositions.
    /// </summary>
    public float[] LevelTime;
    public GameObject ssound;
    public GameObject plzwait;
    /// <summary>
    /// Seconds left on the clock; static so GameCompleteScript can read it when awarding stars.
    /// </summary>
    public static float currentTime;
    public GameObject GameCompleteDialog;
    public GameObject GameFailDialog;
    public GameObject[] Levels;
    public GameObject[] BusParkingPosition;
    public GameObject[] BusEndPosition;
    public GameObject Buses;
    public GameObject[] LevelBusPositions;
    int currentLevel;

    /// <summary>
    /// 1 is level mode and 2 is survival; other values set up neither.
    /// </summary>
    int currentMode;
    public Text CrashText;
    public Slider DisatanceImg;
    void Awake()
    {
        // These statics survive scene loads, so each gameplay scene clears them before use.
        FailScript3.isdis = false;
        ColliderForGameOver.fail = false;
        GameObject abc = Instantiate(Resources.Load("Env", typeof(GameObject))) as GameObject;
       
        currentMode = PlayerPrefs.GetInt("SelectedMode", 1);

        if (currentMode == 1) 
        {
            //Level Mode Activated
            currentLevel = PlayerPrefs.GetInt("CurrentLevel", 0);
            // Levels, LevelBusPositions and LevelTime are read at currentLevel minus one, so
            // CurrentLevel must be at least 1; the default 0 would index -1. Example: level 3
            // activates Levels[2] and moves Buses onto LevelBusPositions[2].
            foreach (GameObject level in Levels)
            {
                level.SetActive(false);
            }
            Levels[currentLevel - 1].SetActive(true);
            GameObject busPos = LevelBusPositions[currentLevel - 1];
            busPos.SetActive(true);
            Buses.transform.position = busPos.transform.position;
            Buses.transform.rotation = busPos.transform.rotation;
            currentTime = LevelTime[currentLevel - 1];
            LevelText.text = "Level " + currentLevel;
        }
        // Survival gets a fixed 600-second clock, shown as 10 : 00, and keeps whatever level
        // objects the scene has active.
        if (currentMode == 2)
        {
            //Survival Mode Activated
            currentTime = 600;
        }
    }
    // Use this for initialization
    void Start()
    {

        FindObjectOfType<ObjectiveDialogScript>().ShowObjectiveDialog();
        if (currentMode == 1)
        {
            currentBus = PlayerPrefs.GetInt("SelectedBus", 1);
            // Every branch activates child currentBus minus one of this level's parking position,
            // so bus 3 shows child 2; numbers outside 1 to 5 show none.
            if (currentBus == 1)
            {
                BusParkingPosition[currentLevel - 1].transform.GetChild(currentBus - 1).gameObject.SetActive(true);
            }
            else if (currentBus == 2)
            {
                BusParkingPosition[currentLevel - 1].transform.GetChild(currentBus - 1).gameObject.SetActive(true);
            }
            else if (currentBus == 3)
            {
                BusParkingPosition[currentLevel - 1].transform.GetChild(currentBus - 1).gameObject.SetActive(true);
            }
            else if (currentBus == 4)
            {
                BusParkingPosition[currentLevel - 1].transform.GetChild(currentBus - 1).gameObject.SetActive(true);
            }
            else if (currentBus == 5)
            {
                BusParkingPosition[currentLevel - 1].transform.GetChild(currentBus - 1).gameObject.SetActive(true);
            }
        }
        // The clock waits until isGameStarted is set; in the shown code, only a finished rewarded
        // video sets it.
        isGameStarted = false;
        isGameComplete = false;
        HideGameButtons();
    }
    void Update()
    {
        // The level clock runs only during play, and running out starts the fail flow once.
        if (isGameStarted && !isGameComplete && currentTime > 0)
        {
            // Example: with 0.01 s left and a 0.02 s frame the value becomes -0.01, which is
            // clamped to 0, so the display reads 0 : 00 and the guard stays closed.
            currentTime -= Time.deltaTime;
            if (currentTime <= 0)
            {
                currentTime = 0;
                GameFailforAdsCalling();
            }
            TimeText.text = ToMinuteSeconds(currentTime);
        }
    }
    public void HideGameButtons()
    {
        foreach (GameObject buttons in GameButtons)
        {
            buttons.SetActive(false);
        }
    }
    public void ShowGameButtons()
    {
        foreach (GameObject buttons in GameButtons)
        {
            buttons.SetActive(true);
        }
        // GameButtons needs at least three entries: Controls 1 hides index 2, 2 hides 0 and 1, 3
        // hides all three, and other values leave all of them shown.
        int selectedController = PlayerPrefs.GetInt("Controls", 1);
        if (selectedController == 1)
        {
            GameButtons[2].SetActive(false);
        }
        else if (selectedController == 2)
        {
            GameButtons[1].SetActive(false);
            GameButtons[0].SetActive(false);
        }
        else if (selectedController == 3)
        {
            GameButtons[1].SetActive(false);
            GameButtons[0].SetActive(false);
            GameButtons[2].SetActive(false);
        }

    }
    public void ShowGameOver()
    {
        // Even on failure, the level's pending 'crash' cash is banked into UserCash and cleared.
        int currentwin = PlayerPrefs.GetInt("crash");
        AddCash(currentwin);
        PlayerPrefs.SetInt("crash", 0);
        // GameObject.Find only sees active objects, so Police Sound and the sound objects must be
        // active here.
        GameObject.Find("Police Sound").SetActive(false);
        GameObject.Find("LevelFailSound").GetComponent<AudioSource>().Play();
        isGameComplete = true;
        HideGameButtons();
        GameFailDialog.SetActive(true);
		foreach (GameObject go in failanim) {
			go.GetComponent<Animator>().SetBool("Show",true);
		
		}
        // Nearly stops play behind the dialog; GameFailScript sets it back to 1.
        Time.timeScale = 0.01f;
        print("GameOver");

    }
    public void ShowGameComplete()
    {
        int currentwin = PlayerPrefs.GetInt("crash");
        AddCash(currentwin);
        PlayerPrefs.SetInt("crash",0);
        GameObject.Find("Police Sound").SetActive(false);
        GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().Play();
        int totalLevels = PlayerPrefs.GetInt("totalLevels", 1);
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
        print("current level =" + currentLevel);
        print("Total level =" + totalLevels);
        // totalLevels grows only when the highest unlocked level is cleared. Example: totalLevels
        // 3 and CurrentLevel 3 give 4 and 4, while replaying level 2 leaves totalLevels at 3 and
        // sets CurrentLevel to 3.
        if (currentLevel == totalLevels)
        {
            totalLevels++;
            PlayerPrefs.SetInt("totalLevels", totalLevels);
        }
        currentLevel++;
        PlayerPrefs.SetInt("CurrentLevel", currentLevel);

        ssound.SetActive(false);
        isGameComplete = true;
        GameCompleteDialog.SetActive(true);
		foreach (GameObject go in companim) {

			go.GetComponent<Animator>().SetBool("Show",true);
		
		}
        // time() stops the game 0.7 s of game time after the dialog appears.
        Invoke("time", 0.7f);



        // Scenes Level1 to Level10 add 1000 times their number; any other scene name adds nothing.
        if (Application.loadedLevelName == "Level1")
        {
            AddCash(1000);
        }
        else if (Application.loadedLevelName == "Level2")
        {
            AddCash(2000);
        }
        else if (Application.loadedLevelName == "Level3")
        {
            AddCash(3000);
        }
        else if (Application.loadedLevelName == "Level4")
        {
            AddCash(4000);
        }
        else if (Application.loadedLevelName == "Level5")
        {
            AddCash(5000);
        }
        else if (Application.loadedLevelName == "Level6")
        {
            AddCash(6000);
        }
        else if (Application.loadedLevelName == "Level7")
        {
            AddCash(7000);
        }
        else if (Application.loadedLevelName == "Level8")
        {
            AddCash(8000);
        }
        else if (Application.loadedLevelName == "Level9")
        {
            AddCash(9000);
        }
        else if (Application.loadedLevelName == "Level10")
        {
            AddCash(10000);
        }

    }

    /// <summary>
    /// Banner now, please-wait at one second, then the interstitial and ShowGameOver together at
    /// two seconds; failImg must be active for Find to reach it.
    /// </summary>
    public void  GameFailforAdsCalling()
    {
        print("fail");
        GameObject.Find("failImg").transform.GetComponent<Image>().enabled = true;
        HideGameButtons();
        Invoke("PleaseWaitImage", 1f);
        Invoke("AdsCalling", 2f);
        Invoke("ShowGameOver",2f);

    }

    /// <summary>
    /// Same timing as the fail path, ending in ShowGameComplete.
    /// </summary>
    public void GameCompleteforAdsCalling()
    {
        GameObject.Find("completeImg").transform.GetComponent<Image>().enabled = true;
        HideGameButtons();
        Invoke("PleaseWaitImage", 1f);
        Invoke("AdsCalling", 2f);
        Invoke("ShowGameComplete", 2f);
    }
    /// <summary>
    /// Both failImg and completeImg are looked up, so both must exist and be active in the scene.
    /// </summary>
    public void PleaseWaitImage()
    {
        if(GameObject.Find("failImg").transform.GetComponent<Image>().enabled == true)
        {
            GameObject.Find("failImg").transform.GetComponent<Image>().enabled = false;
        }
        if(GameObject.Find("completeImg").transform.GetComponent<Image>().enabled == true)
        {
            GameObject.Find("completeImg").transform.GetComponent<Image>().enabled = false;
        }
        plzwait.SetActive(true);
    }
    void AdsCalling()
    {
        plzwait.SetActive(false);
        FindObjectOfType<AdsCalling>().ShowInterstialAd();
    }

    public void time()
    {
        Time.timeScale = 0f;
    }
    /// <summary>
    /// Adds to the persistent UserCash total; a missing key reads as 0.
    /// </summary>
    void AddCash(int cashWin)
    {
        int curr = PlayerPrefs.GetInt("UserCash");
       
        curr = curr + cashWin;
        PlayerPrefs.SetInt("UserCash", curr);
        
    }
    /// <summary>
    /// Casts to int before splitting. Example: 125.7 s gives 2 minutes and 5 seconds, returned as 2
    /// : 05.
    /// </summary>
    string ToMinuteSeconds(float time)
    {
        int minutes = (int)time / 60;
        int seconds = (int)time % 60;
        if (seconds < 10)
        {
            return minutes + " : 0" + seconds;
        }
        return minutes + " : " + seconds;
    }

    public void VideoButtonClicked()
    {
        Time.timeScale = 1f;
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // btn clears RsetScript.video again; Invoke with zero delay runs it on a later frame, not
        // right away.
        RsetScript.video = true;
        Invoke("btn", 0f);

        // If the rewarded placement is not ready, nothing more happens, though timeScale is
        // already back to 1.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }

    }
    void HandleShowResult(ShowResult result)
    {
        // Only a finished ad resumes play: it hides the video offer and the start panel, restarts
        // the clock and shows the controls; skipped or failed results only log.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                vide.SetActive(false);
                Time.timeScale = 1f;
                isGameStarted = true;
                isGameComplete = false;
                ShowGameButtons();
                start.SetActive(false);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
    public void btn()
    {
        RsetScript.video = false;
    }


}
