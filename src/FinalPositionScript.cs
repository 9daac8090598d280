/*
 * Runs the bus-stop sequence at a parking spot. A Player-tagged collider entering the trigger
 * shows parkingImage, and Update fills it over about one second of game time; leaving the trigger
 * resets it. When it is full, ActivateParking snaps and freezes every bus on the spot, switches to
 * the parking camera and opens the doors; 1.5 s later six characters start walking along their
 * splines. Once the static PassengerCount equals 2, DriveBusAgain closes the doors, unfreezes the
 * buses, banks a 100 reward into the 'crash' preference, starts GameplayScript's completion flow
 * and schedules pluspoint, which restores the main camera and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;



public class FinalPositionScript : MonoBehaviour
{
    /// <summary>
    /// Set while the player is inside the trigger; only then does Update advance the fill.
    /// </summary>
    bool isInParkingPosition;
    /// <summary>
    /// Becomes true when parking activates and is never cleared again, so the fill and
    /// ActivateParking happen only once per spot.
    /// </summary>
    bool isReadyTostartParking;
    public Image parkingImage;
    public GameObject MainCamera;
    public GameObject ParkingCamera;
    public GameObject[] Buses;
    public GameObject[] ProtocolCars;
    public GameObject warehouse;
    public GameObject PlusPoint;
    public Text pluspointText;
    public Text xpText;
    /// <summary>
    /// Static and reset in Start; this class only reads it, and DriveBusAgain fires only when it is
    /// exactly 2.
    /// </summary>
    public static int PassengerCount;
    /// <summary>
    /// Once-guard, so DriveBusAgain runs a single time even though Update keeps seeing
    /// PassengerCount equal to 2.
    /// </summary>
    bool isPassengerIsInTheBus;
    public GameObject Characters;
    public GameObject[] busanim;

    // Use this for initialization
    void Start()
    {
        PassengerCount = 0;
        isPassengerIsInTheBus = false;
        isInParkingPosition = false;
        isReadyTostartParking = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Example: a fill of 0.9 with a 0.2 s frame is clamped to 1 by fillAmount; on the next
        // frame the first test fails and ActivateParking runs.
        if (isInParkingPosition == true && parkingImage.fillAmount < 1f && isReadyTostartParking == false)
        {
            parkingImage.fillAmount += Time.deltaTime;
        }
        else if (isInParkingPosition == true && isReadyTostartParking == false)
        {
            ActivateParking();
        }

        if (PassengerCount == 2 && isPassengerIsInTheBus == false)
        {
            DriveBusAgain();
        }

    }
    
     void DriveBusAgain()
    {

        foreach (GameObject bd in busanim)
        {
            bd.GetComponent<Animator>().SetBool("open",false);
            bd.GetComponent<Animator>().SetBool("close", true);
        }
        isPassengerIsInTheBus = true;
        foreach (GameObject bus in Buses)
        {
            bus.GetComponent<Rigidbody>().isKinematic = false;
        }
        // The scene images named 1s to 5s must be active to be found; only 5s is left showing.
        GameObject.Find("2s").GetComponent<Image>().enabled =false;
        GameObject.Find("3s").GetComponent<Image>().enabled = false;
        GameObject.Find("4s").GetComponent<Image>().enabled =false;
        GameObject.Find("5s").GetComponent<Image>().enabled =true;
        GameObject.Find("1s").GetComponent<Image>().enabled =false;
        // 'crash' holds the cash earned this level; ShowGameComplete later adds it to UserCash and
        // resets it. Example: a stored 0 becomes 100, which is shown in xpText.
        int currentwin = PlayerPrefs.GetInt("crash");
        int levelClearedCash = 100;
        currentwin = currentwin + levelClearedCash;
        PlayerPrefs.SetInt("crash",currentwin);
        foreach (GameObject protocols in ProtocolCars)
        {
            protocols.GetComponent<SWS.splineMove>().enabled = false;
            WheelRotateScript.isRotate = false;
        }
        PlusPoint.SetActive(true);
        pluspointText.text= "You Done Nice Job  " + levelClearedCash;
        xpText.text = "" + currentwin;
        // pluspoint is scheduled for three seconds later; the cameras are also switched back right
        // here.
        Invoke("pluspoint", 3f);
        warehouse.SetActive(true);
        ParkingCamera.SetActive(false);
        MainCamera.SetActive(true);
        print("checkpoint");
        FindObjectOfType<GameplayScript>().GameCompleteforAdsCalling();
        print("checkpoint1");
    }
    void ActivateParking()
    {
        foreach (GameObject bd in busanim)
        {
            bd.GetComponent<Animator>().SetBool("open", true);
            bd.GetComponent<Animator>().SetBool("close", false);
        }
        parkingImage.fillAmount = 0f;
        isReadyTostartParking = true;
        foreach (GameObject bus in Buses)
        {
            // Each bus keeps its own height but takes this spot's X, Z and rotation, then is
            // frozen for the door and passenger sequence.
            bus.transform.position = new Vector3(transform.position.x, bus.transform.position.y, transform.position.z);
            bus.transform.rotation = transform.rotation;
            bus.GetComponent<Rigidbody>().isKinematic = true;
        }

        MainCamera.SetActive(false);
        ParkingCamera.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(false);
        Invoke("DoorOpenButtonClicked", 1.5f);
    }
    public void DoorOpenButtonClicked()
    {
        foreach (GameObject bd in busanim)
        {
            bd.GetComponent<Animator>().SetBool("close", false);
            bd.GetComponent<Animator>().SetBool("open", true);
        }
        Characters.SetActive(true);
        // Sitting1 and Sitting2 need three children each, and this object's Characters child needs
        // six, each with a splineMove and an Animator; a missing one throws.
        GameObject sit1 = GameObject.Find("Sitting1").gameObject;
        GameObject sit2 = GameObject.Find("Sitting2").gameObject;
        sit1.transform.GetChild(0).transform.gameObject.SetActive(false);
        sit1.transform.GetChild(1).transform.gameObject.SetActive(false);
        sit1.transform.GetChild(2).transform.gameObject.SetActive(false);
        sit2.transform.GetChild(0).transform.gameObject.SetActive(false);
        sit2.transform.GetChild(1).transform.gameObject.SetActive(false);
        sit2.transform.GetChild(2).transform.gameObject.SetActive(false);
        GameObject charc = transform.Find("Characters").gameObject;

        charc.transform.GetChild(0).GetComponent<SWS.splineMove>().enabled = true;
        charc.transform.GetChild(1).GetComponent<SWS.splineMove>().enabled = true;
        charc.transform.GetChild(2).GetComponent<SWS.splineMove>().enabled = true;
        charc.transform.GetChild(3).GetComponent<SWS.splineMove>().enabled = true;
        charc.transform.GetChild(4).GetComponent<SWS.splineMove>().enabled = true;
        charc.transform.GetChild(5).GetComponent<SWS.splineMove>().enabled = true;

        charc.transform.GetChild(0).GetComponent<Animator>().SetBool("walk", true);
        charc.transform.GetChild(1).GetComponent<Animator>().SetBool("walk", true);
        charc.transform.GetChild(2).GetComponent<Animator>().SetBool("walk", true);
        charc.transform.GetChild(3).GetComponent<Animator>().SetBool("walk", true);
        charc.transform.GetChild(4).GetComponent<Animator>().SetBool("walk", true);
        charc.transform.GetChild(5).GetComponent<Animator>().SetBool("walk", true);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("Player"))
        {
            isInParkingPosition = true;
            parkingImage.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Leaving resets the fill, so a partial park must start over; after parking has activated,
    /// leaving only hides the image.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("Player"))
        {
            isInParkingPosition = false;
            parkingImage.fillAmount = 0f;
            parkingImage.gameObject.SetActive(false);
        }
    }
    void pluspoint()
    {
        ParkingCamera.SetActive(false);
        MainCamera.SetActive(true);
        PlusPoint.SetActive(false);
        Destroy(this.gameObject);
    }
}
