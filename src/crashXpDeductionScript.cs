/*
 * Keeps a running XP total in the PlayerPrefs key "crash". A hard brake (the brake slider reaching
 * 1) deducts 50, and a collision with a "crash"-tagged object deducts an amount set by the
 * SpeedMeter.BusSpeed band. Each event enables one of the images "1s" to "5s" and shows crashbox
 * with a message and the new total. It then schedules text after 4 s, which hides the box and
 * re-arms the brake penalty. Nothing stops the total from going negative.
 */
using UnityEngine;
using UnityEngine.UI;

public class crashXpDeductionScript : MonoBehaviour
{
    int xp;
   public Text crashtext, xptext;
   Slider brakeslider;
   public GameObject crashbox;
    /// <summary>
    /// While true, a hard brake can be charged. It is cleared when a charge is made and restored
    /// only by text, so holding the slider at 1 costs 50 roughly every 4 s.
    /// </summary>
    bool brake = true;
    void Start()
    {
        brakeslider = GameObject.Find("SliderBrake").GetComponent<Slider>();
        // An unset total reads 0.
        int val = PlayerPrefs.GetInt("crash");
        xptext.text = "" + val;
    }

    void Update()
    {
        // The penalty applies only when the slider value is exactly 1.
        if (brakeslider.value == 1 && brake == true)
        {
            brake = false;
            GameObject.Find("2s").GetComponent<Image>().enabled = false;
            GameObject.Find("3s").GetComponent<Image>().enabled = false;
            GameObject.Find("4s").GetComponent<Image>().enabled = true;
            GameObject.Find("5s").GetComponent<Image>().enabled = false;
            GameObject.Find("1s").GetComponent<Image>().enabled = false;
            // Example: a stored total of 120 becomes 70, which is saved and displayed.
            xp = -50;
            int val = PlayerPrefs.GetInt("crash");
            val = val + xp;
            PlayerPrefs.SetInt("crash", val);
            crashbox.SetActive(true);
            crashtext.text = "Hard Brake    " + xp;
            xptext.text = "" + val;
            Invoke("text", 4f);
        }

    }

    void OnCollisionEnter(Collision coll)
    {
        print("crash");
        // The print runs on every collision; only "crash"-tagged objects are charged.
        if (coll.gameObject.tag.Equals("crash"))
        {
            GameObject.Find("crash").GetComponent<AudioSource>().Play();

            // Speed bands: 10 or less costs 0, above 10 up to 25 costs −25, above 25 up to 40
            // costs −50, above 40 up to 55 costs −75, and above 55 costs −100. The bands do not
            // overlap, so testing the ≤10 case last does not change the result.
            if (SpeedMeter.BusSpeed <= 25 && SpeedMeter.BusSpeed > 10)
            {
                xp = -25;
                GameObject.Find("2s").GetComponent<Image>().enabled = false;
                GameObject.Find("3s").GetComponent<Image>().enabled = false;
                GameObject.Find("4s").GetComponent<Image>().enabled = false;
                GameObject.Find("5s").GetComponent<Image>().enabled = false;
                GameObject.Find("1s").GetComponent<Image>().enabled = true;
                int val = PlayerPrefs.GetInt("crash");
                val = val + xp;
                PlayerPrefs.SetInt("crash", val);
                crashbox.SetActive(true);
                crashtext.text = "Drive Carefully  " + xp;
                xptext.text = "" + val;
                // Each hit schedules its own text call. A second hit within 4 s leaves the earlier
                // call pending, so the box can hide less than 4 s after the latest hit.
                Invoke("text", 4f);

            }
            else if (SpeedMeter.BusSpeed <= 40 && SpeedMeter.BusSpeed > 25)
            {
                xp = -50;
                GameObject.Find("2s").GetComponent<Image>().enabled = true;
                GameObject.Find("3s").GetComponent<Image>().enabled = false;
                GameObject.Find("4s").GetComponent<Image>().enabled = false;
                GameObject.Find("5s").GetComponent<Image>().enabled = false;
                GameObject.Find("1s").GetComponent<Image>().enabled = false;
                int val = PlayerPrefs.GetInt("crash");
                val = val + xp;
                PlayerPrefs.SetInt("crash", val);
                crashbox.SetActive(true);
                crashtext.text = "Drive Carefully  " + xp;
                xptext.text = "" + val;
                Invoke("text", 4f);
            }
            else if (SpeedMeter.BusSpeed <= 55 && SpeedMeter.BusSpeed > 40)
            {
                xp = -75;
                GameObject.Find("2s").GetComponent<Image>().enabled = false;
                GameObject.Find("3s").GetComponent<Image>().enabled = true;
                GameObject.Find("4s").GetComponent<Image>().enabled = false;
                GameObject.Find("5s").GetComponent<Image>().enabled = false;
                GameObject.Find("1s").GetComponent<Image>().enabled = false;
                int val = PlayerPrefs.GetInt("crash");
                val = val + xp;
                PlayerPrefs.SetInt("crash", val);
                crashbox.SetActive(true);
                crashtext.text = "Drive Carefully  " + xp;
                xptext.text = "" + val;
                Invoke("text", 4f);
            }
            else if (SpeedMeter.BusSpeed > 55)
            {
                xp = -100;
                GameObject.Find("2s").GetComponent<Image>().enabled = false;
                GameObject.Find("3s").GetComponent<Image>().enabled = false;
                GameObject.Find("4s").GetComponent<Image>().enabled = true;
                GameObject.Find("5s").GetComponent<Image>().enabled = false;
                GameObject.Find("1s").GetComponent<Image>().enabled = false;
                int val = PlayerPrefs.GetInt("crash");
                val = val + xp;
                PlayerPrefs.SetInt("crash", val);
                crashbox.SetActive(true);
                crashtext.text = "Drive Carefully  " + xp;
                xptext.text = "" + val;
                Invoke("text", 4f);

            }
            else if (SpeedMeter.BusSpeed <= 10)
            {
                // A slow bump still shows the box and saves the unchanged total. It lights "2s",
                // the same image as the 25–40 band.
                xp = 0;
                GameObject.Find("2s").GetComponent<Image>().enabled = true;
                GameObject.Find("3s").GetComponent<Image>().enabled = false;
                GameObject.Find("4s").GetComponent<Image>().enabled = false;
                GameObject.Find("5s").GetComponent<Image>().enabled = false;
                GameObject.Find("1s").GetComponent<Image>().enabled = false;
                int val = PlayerPrefs.GetInt("crash");
                val = val + xp;
                PlayerPrefs.SetInt("crash", val);
                crashbox.SetActive(true);
                crashtext.text = "Be Carefull     " + xp;
                xptext.text = "" + val;
                Invoke("text", 4f);

            }
        }
    }


    void text()
    {
        // Because collisions also schedule text, a collision re-arms the hard-brake charge too.
        brake = true;
        crashbox.SetActive(false);
    }
}
