/*
 * Offers a reset after a crash. isk restores the collision object, the bus group, the bus physics
 * and the camera controller, while no closes the dialog and restores normal time.
 */
using UnityEngine;
using UnityEngine.UI;

public class RsetScript : MonoBehaviour
 {
    public static Vector3 chkPointP;
    public static Quaternion chkPointR;
    public GameObject Busses;
    public static bool rset;
    public GameObject dia;
    public GameObject collide;
    public static bool video = false;
    // Use this for initialization
    void Start () {
        
        // The video flag is static and keeps its value across scene loads, so each scene start
        // clears it.
        video = false;
    }
	

    public void isk()
    {
        collide.SetActive(true);
        Busses.SetActive(true);
        // Looks up the bus by its "Bus" tag, and expects a camera named "Main Camera" with a
        // VehicleCameraController.
        GameObject.FindGameObjectWithTag("Bus").GetComponent<Rigidbody>().isKinematic = false;
        GameObject.Find("Main Camera").GetComponent<EVP.VehicleCameraController>().enabled = true;
    }
    public void no()
    {
        Time.timeScale = 1;
        collide.SetActive(false);
        dia.SetActive(false);
    }

}
