/*
 * Reacts to trigger contacts. Entry is tested against colliders tagged "passengershout", and every
 * exit schedules idleanimatorhandler one second later.
 */
using UnityEngine;

public class CharcatersHandlerScript : MonoBehaviour {
    public GameObject businessmancharacter;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("passengershout"))
        {
        }
    }

    private void OnTriggerExit(Collider other)
    {
        Invoke("idleanimatorhandler", 1);
    }
    public void idleanimatorhandler()
    {
    }

 
}
