/*
 * When a collider tagged Player enters this trigger, this starts the level-complete flow, turns
 * off the vehicle camera controller and freezes the player's parent rigidbody.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompleteScript2 : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("Player"))
        {
            FindObjectOfType<GameplayScript>().GameCompleteforAdsCalling();
            GameObject.Find("Main Camera").GetComponent<EVP.VehicleCameraController>().enabled = false;
            other.gameObject.transform.parent.GetComponent<Rigidbody>().isKinematic = true;
        }
    }
    
}
