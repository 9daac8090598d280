using UnityEngine;

/// <summary>
/// Keeps one background music object alive across scenes and turns its audio on or off from the
/// "sound" key every frame.
/// </summary>
public class Music : MonoBehaviour
{
    int soundOnOff;
    bool isKept;
    public GameObject music;
    void Update()
    {
        soundOnOff = PlayerPrefs.GetInt("sound", 1);
        if (soundOnOff == 1)
        {
            
            music.GetComponent<AudioSource>().enabled = true;
            GameObject[] obj = GameObject.FindGameObjectsWithTag("Music");
            // When a music object already exists from an earlier scene, this copy destroys itself
            // so the track does not play twice; the kept one stays.
            if (obj.Length > 1 && !isKept)
            {
                Destroy(this.gameObject);
            }
            DontDestroyOnLoad(this.gameObject);
            isKept = true;
        }
        else if(soundOnOff==2)
        {
            music.GetComponent<AudioSource>().enabled = false;
        }
    }


}
