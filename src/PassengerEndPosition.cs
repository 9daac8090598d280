/*
 * Counts passengers who reach the bus door into ParkingPositionScript's static PassengerCount and
 * hides each arrival. When passngr is true it also reveals the matching seated figure under
 * "Sitting1".
 */
using UnityEngine;

public class PassengerEndPosition : MonoBehaviour
{
    public static bool passngr;
    GameObject CharacterParent1;
    GameObject CharacterParent2;

    //if passenger collides with player it is assumed that the passenger is collected and in the bus so this function 
    // will be called
    void OnTriggerEnter(Collider other)
    {

        // Any object tagged "passengers" counts once, because it is deactivated straight away and
        // cannot trigger again.
        if (other.GetComponent<Collider>().tag.Equals("passengers"))
        {
            ParkingPositionScript.PassengerCount += 1;

            other.gameObject.SetActive(false);
            CharacterParent1 = GameObject.Find("Sitting1").gameObject;

            if (passngr == true)
            {
                // The count picks the seat child: count 1 shows child 0, count 2 shows child 1,
                // count 3 shows child 2, and higher counts show nothing.
                if (ParkingPositionScript.PassengerCount == 1)
                {
                    CharacterParent1.transform.GetChild(0).transform.gameObject.SetActive(true);
                }
                else if (ParkingPositionScript.PassengerCount == 2)
                {
                    CharacterParent1.transform.GetChild(1).transform.gameObject.SetActive(true);
                }
                else if (ParkingPositionScript.PassengerCount == 3)
                {
                    CharacterParent1.transform.GetChild(2).transform.gameObject.SetActive(true);
                }
            }


        }
    }
}
