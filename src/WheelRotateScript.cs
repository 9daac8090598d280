using UnityEngine;

/// <summary>
/// Spins this wheel about its axle while isRotate is set, which the stops switch with the escort.
/// </summary>
public class WheelRotateScript : MonoBehaviour
{
    public static bool isRotate;
    float degreesPerSecond = 360f;

    void Update()
    {
        if (isRotate)
        {
            transform.Rotate(degreesPerSecond * Time.deltaTime, 0, 0);
        }
    }
}
