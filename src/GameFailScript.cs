/*
 * Fail dialog buttons: Restart reloads the current scene, and Home destroys the Music-tagged
 * object and goes to the main menu; both restore the timeScale that the fail flow lowered.
 */
using UnityEngine;

public class GameFailScript : MonoBehaviour
{
    private GameObject music;

    void Awake()
    {
        music = GameObject.FindGameObjectWithTag("Music");
    }
    public void RestartButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Time.timeScale = 1f;
        Application.LoadLevel(Application.loadedLevel);
    }
    public void HomeButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Destroy(music);
        Time.timeScale = 1f;
        BGScript.BGG = true;
        Application.LoadLevel("MainMenu");
    }
}
