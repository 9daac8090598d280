/*
 * openGates enables both gate Animators, and three seconds later disableTrain turns off the
 * train's AudioSource.
 */
using UnityEngine;

public class OpenBarrier : MonoBehaviour
{
    public Animator phatak1;
    public Animator phatak2;
    public AudioSource trainSound;

    public void openGates()
    {
        phatak1.enabled = true;
        phatak2.enabled = true;
        Invoke("disableTrain", 3.0f);
    }

    void disableTrain()
    {
        trainSound.enabled = false;
    }
}
