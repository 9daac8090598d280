using UnityEngine;

/// <summary>
/// This counts passengers arriving at the final stop in FinalPositionScript, without any seating.
/// </summary>
public class PassengerEndPositionFinalPosition : MonoBehaviour
{

    //if passenger collides with player it is assumed that the passenger is collected and in the bus so this function 
    // will be called
    void OnTriggerEnter(Collider other)
    {

        if (other.GetComponent<Collider>().tag.Equals("passengers"))
        {
            FinalPositionScript.PassengerCount += 1;
          
            // Deactivating the passenger prevents it from being counted twice.
            other.gameObject.SetActive(false);

        }
    }
}
