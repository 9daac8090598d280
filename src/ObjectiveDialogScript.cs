/*
 * Shows the level objective and, on OK, turns on the steering controls chosen in settings. The
 * game buttons stay hidden from Start until OK, which then marks the game as started.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveDialogScript : MonoBehaviour {
    public GameObject ObjectiveDialog;
    public GameObject[] Objanim ;
    public GameObject Steering;
    public GameObject LeftButton;
    public GameObject RightButton;
    // Use this for initialization
    void Start () {
        FindObjectOfType<GameplayScript>().HideGameButtons();
    }

    public void ShowObjectiveDialog()
    {
        ObjectiveDialog.SetActive(true);
        // Every entry must carry an Animator, because Show and Close are set on each one.
        foreach (GameObject obj in Objanim)
        {
            obj.GetComponent<Animator>().SetBool("Show", true);
            obj.GetComponent<Animator>().SetBool("Close", false);
        }
    }

    public void HideObjectiveDialog()
    {
        ObjectiveDialog.SetActive(false);
    }
    public void OkButtonClicked()
    {
        // Controls 1 shows left and right buttons, 2 shows the steering wheel, and any other
        // value, including unset 0, shows neither.
        int steer = PlayerPrefs.GetInt("Controls");
        if (steer == 1)
        {
            Steering.SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
        }
        else if (steer == 2)
        {
            LeftButton.SetActive(false);
            RightButton.SetActive(false);
            Steering.SetActive(true);
        }
        else
        {
            Steering.SetActive(false);
            LeftButton.SetActive(false);
            RightButton.SetActive(false);
        }
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        foreach (GameObject obj in Objanim)
        {
            obj.GetComponent<Animator>().SetBool("Show", false);
            obj.GetComponent<Animator>().SetBool("Close", true);
        }
        FindObjectOfType<GameplayScript>().ShowGameButtons();
        GameplayScript.isGameStarted = true;
        // The dialog is deactivated 1.5 s later, so the Close animations can finish first.
        Invoke("HideObjectiveDialog", 1.5f);
    }
}
