/*
 * Runs the main menu scene, in which buttons toggle panels and store the chosen mode, while a rate
 * prompt and an exit prompt are shown and hidden through Animator bools. Start restores settings
 * from PlayerPrefs and decides whether to show the rate prompt on this launch. Closing either
 * prompt sets its Close bool and defers the deactivation through Invoke("exitrate", 1.5f), so the
 * close animation can finish first. Button clicks play a sound from a scene object named
 * "buttonclick", so that object must exist in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MainMenuScriptNew : MonoBehaviour {
    public GameObject MainMenuButtons;
    public GameObject RateUsDialog;
    public GameObject ExitDialog;
    public Animator Exitanim;
    public Animator Objanim;
    public GameObject SettingMode;
    public GameObject panellMain;
    public GameObject panellMode;
    public GameObject ModeSelection;

    /// <summary>
    /// Time.timeScale is reset here so a pause set in an earlier scene does not freeze the menu.
    /// </summary>
    private void Start ()
    {
        GameObject go = Instantiate(Resources.Load("Env", typeof(GameObject))) as GameObject;
        Time.timeScale = 1f;
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        MainMenuButtons.SetActive(true);
        // A launch counter that starts at 1; it is read before being incremented and saved.
        int showdig = PlayerPrefs.GetInt("ShowRateDialog", 1);
        int already = PlayerPrefs.GetInt("AlreadyRated");
        if (already == 0)
        {
            // The prompt shows when the stored counter is a multiple of 3: the first launch reads
            // 1, the second reads 2, and the third reads 3 and shows it, as do the sixth and
            // ninth. It stops once AlreadyRated becomes 1.
            if (showdig % 3 == 0)
            {
                ShowRateDialog();
            }
        }
        showdig++;
        PlayerPrefs.SetInt("ShowRateDialog", showdig);

        // Sound
        int sound = PlayerPrefs.GetInt("sound2", 1);
        // Copies the "sound2" preference into "sound" as 1 (on) or 2 (anything else), with on as
        // the default.
        if (sound == 1)
            PlayerPrefs.SetInt("sound", 1);
        else
            PlayerPrefs.SetInt("sound", 2);

        //Graphics
        int graphic = PlayerPrefs.GetInt("graphic", 1);
        // When graphic is 1 or unset, the lowest quality level is applied; any other value leaves
        // the quality level unchanged.
        if (graphic == 1)
        {
            PlayerPrefs.SetInt("graphic", 1);
            QualitySettings.SetQualityLevel(0);
        }
    }

    public void OnSettingClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        panellMode.SetActive(false);
        panellMain.SetActive(true);
        SettingMode.SetActive(true);
    }
    /// <summary>
    /// Picks mode 1 and sets the static timeMode flag on GameplayScript to true; FreeModeClicked
    /// mirrors this with mode 2 and false.
    /// </summary>
    public void CarrierModeClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("SelectedMode", 1);
        SettingMode.SetActive(true);
        panellMain.SetActive(false);
        panellMode.SetActive(true);
        GameplayScript.timeMode = true;
    }
    public void FreeModeClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("SelectedMode", 2);
        SettingMode.SetActive(true);
        panellMain.SetActive(false);
        panellMode.SetActive(true);
        GameplayScript.timeMode = false;
    }
    public void PlayButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        ModeSelection.SetActive(true);
    }

    public void BackButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        ModeSelection.SetActive(false);
    }

    private void Update()
    {
        // The Escape key opens the rate prompt, not the exit prompt.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowRateDialog();
        }
    }

    /// <summary>
    /// Shows the rate prompt and hides the menu buttons until Like or Later restores them.
    /// </summary>
    public void ShowRateDialog()
    {
        RateUsDialog.SetActive(true);
        Objanim.SetBool("Show", true);
        Objanim.SetBool("Close", false);
        MainMenuButtons.SetActive(false);
    }

    /// <summary>
    /// Saving AlreadyRated as 1 stops Start from showing the prompt again, and then the store page
    /// is opened.
    /// </summary>
    public void LikeButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("AlreadyRated", 1);
        RateUsDialog.SetActive(false);
        Objanim.SetBool("Show", false);
        Objanim.SetBool("Close", true);
        MainMenuButtons.SetActive(true);
        Invoke("exitrate", 1.5f);

        Application.OpenURL("market://details?id=com.example.busgame");
    }

    public void LaterButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Objanim.SetBool("Show", false);
        Objanim.SetBool("Close", true);
        MainMenuButtons.SetActive(true);
        Invoke("exitrate", 1.5f);
    }

    /// <summary>
    /// If a Unity Ads ad is ready it is shown; otherwise the call is passed to an AdsCalling
    /// component found in the scene.
    /// </summary>
    public void ShowExitDialog()
    {
        ExitDialog.SetActive(true);
        Exitanim.SetBool("Show", true);
        Exitanim.SetBool("Close", false);
        MainMenuButtons.SetActive(false);
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            FindObjectOfType<AdsCalling>().ShowInterstialAd();
        }
    }

    public void YesButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Application.Quit();
    }

    public void NoButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Exitanim.SetBool("Show", false);
        Exitanim.SetBool("Close", true);
        MainMenuButtons.SetActive(true);
        Invoke("exitrate", 1.5f);
    }

    public void QuitButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        ShowExitDialog();
    }

    public void MoreAppsButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        Application.OpenURL("market://search?q=pub:Example Studio");
    }
    /// <summary>
    /// Invoked 1.5 s after a prompt closes, and deactivates both prompts whichever one was open.
    /// </summary>
    void exitrate()
    {
        RateUsDialog.SetActive(false);
        ExitDialog.SetActive(false);
    }
}
