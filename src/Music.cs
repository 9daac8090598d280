using UnityEngine;

/// <summary>
/// Keeps one background music object alive across scenes and turns its audio on or off from the
/// "sound" key every frame.
/// </summary>
public class Music : MonoBehaviour
{
    int soundOnOff;
    public GameObject music;
    void Update()
    {
        soundOnOff = PlayerPrefs.GetInt("sound", 1);
        if (soundOnOff == 1)
        {
            
            music.GetComponent<AudioSource>().enabled = true;
            GameObject[] obj = GameObject.FindGameObjectsWithTag("Music");
            // When a music object already exists from an earlier scene, this copy destroys itself
            // so the track does not play twice.
            if (obj.Length > 1)
            {
                Destroy(this.gameObject);
            }
            DontDestroyOnLoad(this.gameObject);
        }
        else if(soundOnOff==2)
        {
            music.GetComponent<AudioSource>().enabled = false;
        }
    }


}
