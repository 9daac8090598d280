using EVP;
using UnityEngine;

public class ColliderForGameOver : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives scene reloads; GameplayScript.Awake clears it for each level.
    /// </summary>
    public static bool fail = false;
    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            if (fail == false)
            {
                // Set before the delay so that repeated triggers inside the 2 seconds schedule
                // only one game-over.
                fail = true;
                Invoke("showgamefail", 2.0f);
            }
        }

    }
    void showgamefail()
    {
        // The follow camera is disabled before the fail screen so it stops tracking the crashed
        // bus.
        GameObject.Find("Main Camera").GetComponent<VehicleCameraController>().enabled = false;
        FindObjectOfType<GameplayScript>().GameFailforAdsCalling();
    }

}
