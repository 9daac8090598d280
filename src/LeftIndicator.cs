/*
 * Blinks the assigned object endlessly. It stays on for 0.35 s and off for 0.35 s, and the two
 * methods reschedule each other through Invoke, starting lit from Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeftIndicator : MonoBehaviour {
    public GameObject leftIndicator;
    // Use this for initialization
    void Start () {
        leftindicatoron();
    }

    public void leftindicatoron()
    {
        leftIndicator.SetActive(true);
        Invoke("leftindicatoroff", 0.35f);
    }

    public void leftindicatoroff()
    {
        leftIndicator.SetActive(false);
        Invoke("leftindicatoron", 0.35f);
    }

}
