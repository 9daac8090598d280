using UnityEngine;

/// <summary>
/// Keeps the bus's speed in km/h each frame, for the crash penalties.
/// </summary>
public class SpeedMeter : MonoBehaviour
{
    public static float BusSpeed;

    void Update()
    {
        // The Rigidbody's speed is in metres per second; 3.6 turns it into km/h.
        BusSpeed = GameObject.FindGameObjectWithTag("Bus").GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
    }
}
