/*
 * Stores the chosen environment index in GameConstants before loading bus selection; Back loads
 * the main menu.
 */
using UnityEngine;

public class EnvironmentHandler : MonoBehaviour
{
    public void BackButtonClicked()
    {
        Application.LoadLevel("MainMenu");
    }
    public void EnvironmentButtonClicked(int index)
    {
        GameConstants.enviormentNo = index;
        Application.LoadLevel("BusSelection");
    }
}
