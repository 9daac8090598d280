/*
 * Applies the saved choices to the level in Start: controls, day/night (skybox, lights and map
 * objects), then weather (rain objects, skybox and ambient sounds). The order matters because
 * Rainclick and Snowclick read "daynight" back and replace the skybox that dayclick or nightclick
 * has just set. Ambient sounds are gated on "sound2", because the day, night and rain handlers
 * write 2 into "sound". Music disables its AudioSource whenever it reads that value.
 */
using EVP;
using UnityEngine;

public class SettingScript : MonoBehaviour {

    public GameObject Lights, spotliht, Steering, LeftButton, RightButton, nightmap, daymap;
    public GameObject[] rain;
    int statss;
    // Use this for initialization
    void Start ()
    {
        // There is no default, so an unset key reads 0 and falls through to tilt, while the menu
        // defaults to steering.
        int Controlsvalue = PlayerPrefs.GetInt("Controls");
        if (Controlsvalue == 1)
        {
            ButtonsOptionClicked();
        }
        else if (Controlsvalue == 2)
        {
            SteeringOptionClicked();
        }
        else
        {
            TiltOptionClicked();
        }

        // An unset "daynight" reads 0, so the level takes the night branch even though the menu
        // treats an unset value as day.
        int daynight1 = PlayerPrefs.GetInt("daynight");
        int sound1 = PlayerPrefs.GetInt("sound2", 1);
        if (daynight1 == 1)
        {
            if (sound1 == 1)
            {
            }
            dayclick();
        }
        else
        {
            if (sound1 == 1)
                GameObject.Find("Night").GetComponent<AudioSource>().Play();

            nightclick();
        }

        // An unset weather key reads 0, which selects sunny.
        int weather = PlayerPrefs.GetInt("weather");
        if (weather == 1)
        {

            if (sound1 == 1)
            {
                GameObject.Find("Rain").GetComponent<AudioSource>().Play();
                // The first thunder comes after 20 s; thunder then reschedules itself every 40 s
                // for the rest of the scene.
                Invoke("thunder", 20);
            }
            Rainclick();
        }
        else if (weather == 2)
        {
            Snowclick();

        }
        else
        {
            Sunnyclick();

        }

    }

    public void thunder()
    {
        GameObject.Find("Thunder").GetComponent<AudioSource>().Play();
        Invoke("thunder", 40);
    }

    public void dayclick()
    {
        PlayerPrefs.SetInt("daynight", 1);
        Material skybox = RenderSettings.skybox;
        Material material = Resources.Load("day", typeof(Material)) as Material;
        RenderSettings.skybox = material;
        Lights.SetActive(true);
        spotliht.SetActive(false);
        // Writing 2 to "sound" makes Music disable its AudioSource on its next Update; "sound2"
        // keeps the player's actual choice.
        PlayerPrefs.SetInt("sound", 2);
        daymap.SetActive(true);
        nightmap.SetActive(false);
    }

    public void nightclick()
    {
        PlayerPrefs.SetInt("daynight", 2);
        Material skybox = RenderSettings.skybox;
        Material material = Resources.Load("night", typeof(Material)) as Material;
        RenderSettings.skybox = material;
        Lights.SetActive(false);
        RenderSettings.ambientLight = Color.gray;
        spotliht.SetActive(true);
        PlayerPrefs.SetInt("sound", 2);
        daymap.SetActive(false);
        nightmap.SetActive(true);
    }

    public void Rainclick()
    {
        PlayerPrefs.SetInt("weather", 1);
        statss = PlayerPrefs.GetInt("daynight");

        // At night the night skybox is kept. By day, rain swaps in the "cloud" skybox and switches
        // from the day map object to the night one.
        if (statss == 2)
        {
            Material skybox = RenderSettings.skybox;
            Material material = Resources.Load("night", typeof(Material)) as Material;
            RenderSettings.skybox = material;
        }
        else
        {
            Material skybox = RenderSettings.skybox;
            Material material = Resources.Load("cloud", typeof(Material)) as Material;
            RenderSettings.skybox = material;
            daymap.SetActive(false);
            nightmap.SetActive(true);
        }
        Lights.SetActive(false);
        spotliht.SetActive(true);
        PlayerPrefs.SetInt("sound", 2);
        // Only Rainclick shows these objects, and only Sunnyclick hides them.
        foreach (GameObject r in rain)
        {
            r.SetActive(true);
        }
    }
    public void Snowclick()
    {
        PlayerPrefs.SetInt("weather", 2);
        Lights.SetActive(false);
        spotliht.SetActive(true);
        // Snow picks the skybox the same way as rain, but it enables no rain objects and leaves
        // the map objects as they are.
        statss = PlayerPrefs.GetInt("daynight");
        if (statss == 2)
        {
            Material skybox = RenderSettings.skybox;
            Material material = Resources.Load("night", typeof(Material)) as Material;
            RenderSettings.skybox = material;
        }
        else
        {
            Material skybox = RenderSettings.skybox;
            Material material = Resources.Load("cloud", typeof(Material)) as Material;
            RenderSettings.skybox = material;
        }

    }
    public void Sunnyclick()
    {
        PlayerPrefs.SetInt("weather", 3);
        foreach (GameObject r in rain)
        {
            r.SetActive(false);
        }
    }


    /// <summary>
    /// These write the same keys as the menu's handlers, but without any check marks.
    /// </summary>
    public void ButtonsOptionClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("Controls", 1);
        PlayerPrefs.SetInt("tiltEnabled", 0);
    }
    public void SteeringOptionClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("Controls", 2);
        PlayerPrefs.SetInt("tiltEnabled", 0);
    }
    public void TiltOptionClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("Controls", 3);
        PlayerPrefs.SetInt("tiltEnabled", 1);

    }
}
