/*
 * Runs the bus dashboard controls: the headlight toggle, a horn that sounds while held, the left
 * and right indicators, and the hazard lights. Each toggle keeps an int state where 1 means off
 * and 2 means on. Each handler switches scene objects that Start looked up by name, so Start must
 * run before any handler. Every handler first plays the shared "buttonclick" sound. One indicator
 * AudioSource serves both sides and the hazards, so its enabled flag follows whichever lamp was
 * last switched.
 */
using UnityEngine;
using UnityEngine.UI;

public class BusComponentsScript : MonoBehaviour
{
    //head light => 1,2
    //leftindicatorstate => 1,2
    //rightindicatorstate => 1,2
    //Emergency indicator => 1,2
    int leftIndicatorState, rightIndicatorState, emergencyindicatorstate, headlightstate;


    GameObject LeftIndicator, rightIndicator;

    public AudioSource horn, indicator;
    GameObject headlights;
    public Image headlightonoff;
    float timer;


    // Use this for initialization
    void Start()
    {
        // GameObject.Find returns only active objects, so these lookups must run before any of the
        // objects is deactivated below.
        LeftIndicator = GameObject.Find("Left-Ind");
        rightIndicator = GameObject.Find("right-ind");
        headlights = GameObject.Find("Headlight");
        // All four controls start at 1, which means off.
        leftIndicatorState = rightIndicatorState = emergencyindicatorstate = headlightstate = 1;

        headlights.SetActive(false);

        // The indicator lamps stay visible for 0.1 s and are then hidden by indicatorsoff, while
        // the headlights are hidden at once.
        Invoke("indicatorsoff", 0.1f);

    }

    void indicatorsoff()
    {
        LeftIndicator.SetActive(false);
        rightIndicator.SetActive(false);
    }

    public void headlightclicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // From state 1 (off) this tap turns the lights on and moves to 2; from 2 it turns them off
        // again.
        if (headlightstate == 1)
        {
            headlightonoff.sprite = Resources.Load<Sprite>("light-of");
            headlights.SetActive(true);
            headlightstate = 2;
        }

        else if (headlightstate == 2)
        {
            headlightonoff.sprite = Resources.Load<Sprite>("light-on");
            headlights.SetActive(false);
            headlightstate = 1;
        }

    }

    public void HornbtnClickeddown()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // The horn is gated by enabling its AudioSource on press and disabling it on release, so
        // HornbtnClickedup must be wired to the same button's release.
        horn.enabled = true;
    }

    public void HornbtnClickedup()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        horn.enabled = false;
    }

    public void emergencyindicatorclicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        if (emergencyindicatorstate == 1)
        {
            indicator.enabled = true;
            LeftIndicator.SetActive(true);
            rightIndicator.SetActive(true);
            emergencyindicatorstate = 2;
        }

        else if (emergencyindicatorstate == 2)
        {
            // Turning the hazards off also resets both side states to 1, so the next left or right
            // tap lights its side instead of taking the state-2 path.
            leftIndicatorState = rightIndicatorState = 1;

            indicator.enabled = false;
            LeftIndicator.SetActive(false);
            rightIndicator.SetActive(false);
            emergencyindicatorstate = 1;
        }

    }

    public void leftIndicatorclicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // Either side's tap ends the hazards, so the next hazard tap turns them on.
        emergencyindicatorstate = 1;
        // The first tap lights only the left lamp and forces the right one off, even if the right
        // was lit.
        if (leftIndicatorState == 1)
        {
            indicator.enabled = true;
            LeftIndicator.SetActive(true);
            rightIndicator.SetActive(false);
            leftIndicatorState = 2;
        }
        else if (leftIndicatorState == 2)
        {
            // The left state can still be 2 after the right side took over. Example: a left tap
            // sets left to 2, a right tap lights only the right lamp, and the next left tap finds
            // the right lamp active, so it hands the signal back to the left instead of turning
            // off.
            if (rightIndicator.activeInHierarchy == true)
            {
                LeftIndicator.SetActive(true);
                rightIndicator.SetActive(false);
                indicator.enabled = true;
            }
            else
            {
                // Both side states return to 1, so the next tap on either side starts from off.
                emergencyindicatorstate = 1;
                indicator.enabled = false;
                LeftIndicator.SetActive(false);
                leftIndicatorState = 1;
                rightIndicatorState = 1;
            }
        }
    }

    public void rightIndicatorclicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // As on the left, this tap ends the hazards.
        emergencyindicatorstate = 1;
        if (rightIndicatorState == 1)
        {
            indicator.enabled = true;
            rightIndicator.SetActive(true);
            LeftIndicator.SetActive(false);
            rightIndicatorState = 2;
        }
        else if (rightIndicatorState == 2)
        {
            // This mirrors the left handler: if the left lamp took over, the tap hands the signal
            // back to the right instead of turning off.
            if (LeftIndicator.activeInHierarchy == true)
            {
                indicator.enabled = true;
                rightIndicator.SetActive(true);
                LeftIndicator.SetActive(false);
            }
            else
            {
                leftIndicatorState = 1;
                emergencyindicatorstate = 1;
                indicator.enabled = false;
                rightIndicator.SetActive(false);
                rightIndicatorState = 1;
            }
        }

    }


}
