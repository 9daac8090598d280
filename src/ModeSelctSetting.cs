/*
 * Runs the settings menu for controls, weather, graphics quality, day/night and sound. Start reads
 * each saved PlayerPrefs choice and replays the matching click handler, so the check marks and
 * quality level match what was stored. Each handler writes its key and toggles its check-mark
 * objects. Because every handler plays "buttonclick", loading the menu plays that sound several
 * times. SettingScript reads the same keys to set up the scene.
 */
using UnityEngine;

public class ModeSelctSetting : MonoBehaviour {
    public GameObject buttonschecked, steeringchecked, tiltchecked,chkday,chknight,chkrain,chksunny,chklow,chkMedium,chkHigh,soundON,soundOFF,setting;

	// Use this for initialization
	void Start ()
    {
        // With a default of 2, steering is chosen when nothing has been saved; any value other
        // than 1 or 2 selects tilt.
        int Controlsvalue = PlayerPrefs.GetInt("Controls", 2);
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

        // There is no default here, so an unset key reads 0 and falls through to Sunny.
        int weather = PlayerPrefs.GetInt("weather");
        if (weather == 1)
        {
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

        // A stored value outside 1–3 matches no branch, which leaves the quality level and the
        // check marks untouched.
        int graphic = PlayerPrefs.GetInt("graphic",1);
        if (graphic == 1)
        {
            Lowclick();
        }
        else if(graphic==2)
        {
            Mediumclick();
        }
        else if(graphic==3)
        {
            Highclick();
        }

        // Any value other than 1 shows night.
        int daynight=PlayerPrefs.GetInt("daynight",1);
        if (daynight == 1)
        {
            dayclick();
        }
        else
        {
            nightclick();
        }

        // The sound choice is only displayed here, not re-saved. Music reads "sound" on every
        // Update to enable or disable its source.
        int sound =PlayerPrefs.GetInt("sound",1);
        if (sound == 1)
        {
            soundON.SetActive(true);
            soundOFF.SetActive(false);
        }
        else
        {
            soundOFF.SetActive(true);
            soundON.SetActive(false);
        }

    }

    public void soundOnclick()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("sound", 1);
        // "sound2" mirrors "sound" because SettingScript overwrites "sound" with 2 in its day,
        // night and rain handlers. It reads "sound2" to decide whether to play ambient sounds.
        PlayerPrefs.SetInt("sound2", 1);
        soundON.SetActive(true);
        soundOFF.SetActive(false);
    }
    public void soundoffclick()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("sound", 2);
        PlayerPrefs.SetInt("sound2", 2);
        soundOFF.SetActive(true);
        soundON.SetActive(false);
    }


    public void MainOKbttn()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        setting.SetActive(false);
    }
    public void Modekbttn()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // This uses the legacy scene-loading call to open the scene named BusSelection.
        Application.LoadLevel("BusSelection");
    }

    public void dayclick()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("daynight", 1);
        chkday.SetActive(true);
        chknight.SetActive(false);
    }

    public void nightclick()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("daynight", 2);
        chknight.SetActive(true);
        chkday.SetActive(false);
    }

    public void Rainclick()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("weather", 1);
        chkrain.SetActive(true);
        chksunny.SetActive(false);
    }
    /// <summary>
    /// Snow is stored as 2 and has no check mark of its own, so both the rain and sunny marks are
    /// cleared.
    /// </summary>
    public void Snowclick()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("weather", 2);
        chkrain.SetActive(false);
        chksunny.SetActive(false);
    }
    public void Sunnyclick()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("weather", 3);
        chksunny.SetActive(true);
        chkrain.SetActive(false);
    }

    public void Lowclick()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("graphic", 1);
        // Indices 0, 1 and 2 are the first three entries of the project's quality list. Passing
        // true also applies the expensive changes, such as anti-aliasing.
        QualitySettings.SetQualityLevel(0, true);
        chklow.SetActive(true);
        chkMedium.SetActive(false);
        chkHigh.SetActive(false);
    }

    public void Mediumclick()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("graphic", 2);
        QualitySettings.SetQualityLevel(1, true);
        chklow.SetActive(false);
        chkMedium.SetActive(true);
        chkHigh.SetActive(false);
    }

    public void Highclick()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("graphic", 3);
        QualitySettings.SetQualityLevel(2, true);
        chklow.SetActive(false);
        chkMedium.SetActive(false);
        chkHigh.SetActive(true);
    }

    public void ButtonsOptionClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("Controls", 1);
        // "tiltEnabled" follows "Controls": it is 1 only when Controls is 3.
        PlayerPrefs.SetInt("tiltEnabled", 0);
        buttonschecked.SetActive(true);
        steeringchecked.SetActive(false);
        tiltchecked.SetActive(false);
    }
    public void SteeringOptionClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("Controls", 2);
        PlayerPrefs.SetInt("tiltEnabled", 0);
        buttonschecked.SetActive(false);
        steeringchecked.SetActive(true);
        tiltchecked.SetActive(false);
    }
    public void TiltOptionClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("Controls", 3);
        PlayerPrefs.SetInt("tiltEnabled", 1);

        buttonschecked.SetActive(false);
        steeringchecked.SetActive(false);
        tiltchecked.SetActive(true);
    }
}
