/*
 * When the Player collider enters this trigger, the train Animator and its sound are enabled;
 * nothing here turns them off again.
 */
using UnityEngine;

public class MoveTrain : MonoBehaviour {

    public Animator train;
    public AudioSource trainSound;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            train.enabled = true;
            trainSound.enabled = true;
        }
    }


}
