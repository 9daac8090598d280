/*
 * Opens and closes the in-game pause dialog with Animator bools and controls Time.timeScale around
 * it. Pausing is delayed 1 s so the show animation can play, and hiding is delayed 0.5 s so the
 * close animation can play. Each side cancels the other's pending Invoke, so quick toggles do not
 * leave the game frozen or the dialog hidden. Restart and Home reset the static pause flag,
 * restore time and zero the "crash" score before loading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class PauseMenuScript : MonoBehaviour {
    public GameObject PauseDialog;
    public static bool isGamePaused;
    public GameObject[] pauseanim;
    public GameObject startEngin;
    GameObject music;
    int busNo;
    public static bool ok;

    // Use this for initialization

    private void Awake()
    {
        music = GameObject.FindGameObjectWithTag("Music");
    }

    public void ShowPauseDailog()
    {
        // This cancels a pending hide from an earlier resume, which would otherwise close the
        // dialog that is just reopening.
        CancelInvoke("dia");
        PauseDialog.SetActive(true);
        foreach (GameObject anim in pauseanim)
        {
            print("pauseAnim");
            anim.GetComponent<Animator>().SetBool("Show", true);
            anim.GetComponent<Animator>().SetBool("Close", false);
        }
        Invoke("time", 1f);
    }
   public void time()
    {
        Time.timeScale = 0;
    }
    public void HidePauseDialog()
    {
        Time.timeScale = 1;
        // Time is restored first and the pending freeze is cancelled, so a resume within 1 s does
        // not leave timeScale at 0.
        CancelInvoke("time");
        foreach (GameObject anim in pauseanim)
        {
            anim.GetComponent<Animator>().SetBool("Close", true);
            anim.GetComponent<Animator>().SetBool("Show", false);
        }
        Invoke("dia", .5f);
       
    }

    public void dia()
    {
        PauseDialog.SetActive(false);
    }
    public void PauseButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        FindObjectOfType<GameplayScript>().HideGameButtons();
        isGamePaused = true;
        print("PauseButtonClicked");
        ShowPauseDailog();
        print(Time.timeScale);
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }

    }

    public void ResumeButtonClicked()
    {
        HidePauseDialog();
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        FindObjectOfType<GameplayScript>().ShowGameButtons();
        GameplayScript.isGameStarted = true;
        isGamePaused = false;
        // The engine-start object is hidden on resume only when the static ok flag has been set.
        if (ok)
           startEngin.SetActive(false);
    }

    public void RestartButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        isGamePaused = false;
        PlayerPrefs.SetInt("crash", 0);
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void HomeButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        isGamePaused = false;
        Time.timeScale = 1;
        // The music object is destroyed before going home, and BGG is set to true.
        BGScript.BGG = true;
        Destroy(music);
        PlayerPrefs.SetInt("crash", 0);
        Application.LoadLevel("MainMenu");
    }
}
