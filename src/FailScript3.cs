/*
 * Fails the level when the player's bus strays too far from, or touches, the object this is on,
 * whose spline mover is stopped on failure. While the static isdis is set, each frame shows the
 * distance on GameplayScript's slider, green up to 30 and red above. At 40 or more it stops the
 * mover, hides the controls, shows a crash message and calls the fail dialog two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class FailScript3 : MonoBehaviour
{
    float Distance;
    public GameObject[] Buses;
    public GameObject player;
    /// <summary>
    /// Gate for the distance check; GameplayScript.Awake clears it in each scene, and both fail
    /// paths clear it here.
    /// </summary>
    public static bool isdis;
    bool isFailing;
    public GameplayScript Handler;
    // Use this for initialization
    void Start()
    {
        Distance = 0;
        // SelectedBus is 1-based, so bus 1 uses Buses[0].
        int bus = PlayerPrefs.GetInt("SelectedBus", 1);
        player = Buses[bus - 1].gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (isdis == true)
        {
            Distance = Vector3.Distance(transform.position, player.transform.position);
            Handler.DisatanceImg.gameObject.SetActive(true);
            Handler.DisatanceImg.value = Distance;
            if (Distance > 30)
            {
                Handler.DisatanceImg.transform.GetChild(0).GetComponent<Image>().color = Color.red;
            }
            else
            {
                Handler.DisatanceImg.transform.GetChild(0).GetComponent<Image>().color = Color.green;
            }
            if (Distance >= 40)
            {
                this.gameObject.GetComponent<SWS.splineMove>().Stop();
                isdis = false;
                isFailing = true;
                Handler.HideGameButtons();
                Handler.CrashText.text = "You are far away from police car. Be careful next time.";
                Invoke("FailDialogEnable", 2f);
            }
        }
    }
    /// <summary>
    /// Touching the police car fails the level at once, whatever the distance, unless a fail is
    /// already under way.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("Player") && !isFailing)
        {
            isFailing = true;
            this.gameObject.GetComponent<SWS.splineMove>().Stop();
            isdis = false;

            Handler.HideGameButtons();
            player.GetComponent<Rigidbody>().isKinematic = true;
            Handler.CrashText.text = "You hit the police car. Be careful next time.";
            Invoke("FailDialogEnable", 2f);
        }
    }
    /// <summary>
    /// Clears the message, then hands over to GameplayScript's fail sequence.
    /// </summary>
    void FailDialogEnable()
    {
        Handler.CrashText.text = string.Empty;
        Handler.GameFailforAdsCalling();
    }
}
