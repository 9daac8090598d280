/*
 * Runs one parking stop. When the player enters the trigger a radial bar fills; once it is full
 * every bus is snapped onto the spot, made kinematic and viewed through a parking camera, and the
 * gate button appears. Opening the door starts three passengers walking along splines, and
 * PassengerEndPosition counts them into the static PassengerCount. At three, the doors close and
 * the bus can drive again 3 s later with 100 points awarded, and 3 s after that this object
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkingPositionScript : MonoBehaviour
{
    bool isInParkingPosition; // bool to check whether us is in parking spot or not
    bool isReadyTostartParking; // bool to set us ready to start next parking which we do not want if already in parking
    public Image parkingImage; // progress bar using image of radial type

    public GameObject MainCamera; // normal camera for driving the bus
    public GameObject ParkingCamera; // different camera for parking the bus with some offset from the back

    public GameObject[] Buses; // all the buses to disable rigid bodies when we are parking else it will fly around

    public GameObject[] ProtocolCars;

    public GameObject Characters;

    public GameObject OpenGateButton;

    public static int PassengerCount; // number of passengers collected inside the bus
    bool isPassengerIsInTheBus;

    public GameObject bus1FinalPosition;
    public GameObject bus2FinalPosition;
    public GameObject bus3FinalPosition;
    public GameObject bus4FinalPosition;
    public GameObject bus5FinalPosition;

  
    public GameObject PlusPoint;
    public Text pluspointText;
    public Text xpText; 
    public GameObject[] busanim;
    public GameObject playerbus;

    public GameObject obj;
    // Use this for initialization
    void Start()
    {
        int selected = PlayerPrefs.GetInt("SelectedBus", 1);
        // SelectedBus is 1-based; an unset key reads as bus 1.
        playerbus = Buses[selected-1].gameObject;
        PassengerCount = 0;
        isPassengerIsInTheBus = false;
        isInParkingPosition = false;
        isReadyTostartParking = false;
    }

    // Update is called once per frame
    void Update()
    {
        // fillAmount rises by deltaTime, so the bar fills in about one second of continuous
        // presence. Leaving the trigger resets it to 0, and isReadyTostartParking keeps
        // ActivateParking from running twice.
        if ((isInParkingPosition && parkingImage.fillAmount < 1) && !isReadyTostartParking)
        {
            parkingImage.fillAmount += Time.deltaTime;
        }
        else if (isInParkingPosition && !isReadyTostartParking)
        {
            ActivateParking();
        }

        // 3 passengers have been collected and kept in seats close the door so that when we turn back again passenger do not lost
        if (PassengerCount == 3 && !isPassengerIsInTheBus)
        {
            closegateanim();
            
        }
    }

    void closegateanim()
    {
        foreach (GameObject obj in busanim)
        {
            obj.GetComponent<Animator>().SetBool("close", true);
            obj.GetComponent<Animator>().SetBool("open", false);
        }
        isPassengerIsInTheBus = true;
        Invoke("DriveBusAgain", 3f);
        
    }

    /// <summary>
    /// Restores driving: it shows the game buttons except index 14, switches cameras back, restarts
    /// the protocol cars' splines and makes the buses non-kinematic again.
    /// </summary>
    void DriveBusAgain()
    {
        FindObjectOfType<GameplayScript>().ShowGameButtons();
        FindObjectOfType<GameplayScript>().GameButtons[14].SetActive(false);
        MainCamera.SetActive(true);
        ParkingCamera.SetActive(false);
        foreach(GameObject car in ProtocolCars)
        {
            car.GetComponent<SWS.splineMove>().enabled = true;
            WheelRotateScript.isRotate = true;
        }
        FailScript3.isdis = true;
        foreach (GameObject f in Buses)
        {
            f.GetComponent<Rigidbody>().isKinematic = false;
        }
        GameObject.Find("2s").GetComponent<Image>().enabled = false;
        GameObject.Find("3s").GetComponent<Image>().enabled = false;
        GameObject.Find("4s").GetComponent<Image>().enabled = false;
        GameObject.Find("5s").GetComponent<Image>().enabled = true;
        GameObject.Find("1s").GetComponent<Image>().enabled = false;
        // The score is kept in the "crash" preference: a stored 250 becomes 350, shown as the new
        // total.
        int gold = PlayerPrefs.GetInt("crash");
        int x = 100;
        gold = gold + x;
        PlayerPrefs.SetInt("crash", gold);
        PlusPoint.SetActive(true);
        pluspointText.text = "You Done Nice Job  " + x;
        xpText.text =("" + gold);
        // pluspoint hides the banner after 3 s and then destroys this parking spot.
        Invoke("pluspoint", 3f);

        int bus = PlayerPrefs.GetInt("SelectedBus", 1);
        // Only SelectedBus values 1 to 5 enable a final-position marker; any other value enables
        // none.
        if (bus == 1)
        {
            bus1FinalPosition.SetActive(true);
        }
        else if (bus == 2)
        {
            bus2FinalPosition.SetActive(true);
        }
        else if (bus == 3)
        {
            bus3FinalPosition.SetActive(true);
        }
        else if (bus == 4)
        {
            bus4FinalPosition.SetActive(true);
        }
        else if (bus == 5)
        {
            bus5FinalPosition.SetActive(true);
        }
    }

    void ActivateParking()
    {
        
        parkingImage.fillAmount = 0;
        isReadyTostartParking = true;
        FindObjectOfType<GameplayScript>().HideGameButtons();
        foreach (GameObject bus in Buses)

        {
            // The bus keeps its own height but takes the spot's x, z and rotation. Making it
            // kinematic stops physics from pushing it while it is parked.
            bus.transform.position = new Vector3(transform.position.x , bus.transform.position.y, transform.position.z);
            bus.transform.rotation = transform.rotation;
            bus.GetComponent<Rigidbody>().isKinematic = true;
        }
        

      

        MainCamera.SetActive(false);
        ParkingCamera.SetActive(true);
        OpenGateButton.SetActive(true);
        // Hides the spot's first child once parking has started.
        transform.GetChild(0).gameObject.SetActive(false);
    }
  /// <summary>
  /// This variant walks children 3 to 5 of "Characters1" and clears passngr, so arriving passengers
  /// are counted but no seated figures appear.
  /// </summary>
  public  void DoorOpenButtonClicked2()
    {
        PassengerEndPosition.passngr = false;
        foreach (GameObject obj in busanim)
        {
            obj.GetComponent<Animator>().SetBool("open", true);
            obj.GetComponent<Animator>().SetBool("close", false);
        }
        GameObject ff = transform.Find("Characters1").gameObject;
        print("vv");
        ff.transform.GetChild(3).GetComponent<SWS.splineMove>().enabled = true;
        ff.transform.GetChild(4).GetComponent<SWS.splineMove>().enabled = true;
        ff.transform.GetChild(5).GetComponent<SWS.splineMove>().enabled = true;
        ff.transform.GetChild(3).GetComponent<Animator>().SetBool("walk2", true);
        ff.transform.GetChild(4).GetComponent<Animator>().SetBool("walk2", true);
        ff.transform.GetChild(5).GetComponent<Animator>().SetBool("walk2", true);
        OpenGateButton.SetActive(false);
    }
    public void DoorOpenButtonClicked()
    {
        // Setting passngr to true makes PassengerEndPosition reveal a seated figure for each
        // passenger counted.
        PassengerEndPosition.passngr = true;
        foreach (GameObject obj in busanim)
        {
            obj.GetComponent<Animator>().SetBool("open", true);
            obj.GetComponent<Animator>().SetBool("close", false);
        }
        GameObject ff = transform.Find("Characters").gameObject;
        obj = ff;
        print("vv");
        ff.transform.GetChild(0).GetComponent<SWS.splineMove>().enabled = true;
        ff.transform.GetChild(1).GetComponent<SWS.splineMove>().enabled = true;
        ff.transform.GetChild(2).GetComponent<SWS.splineMove>().enabled = true;
        ff.transform.GetChild(0).GetComponent<Animator>().SetBool("walk", true);
        ff.transform.GetChild(1).GetComponent<Animator>().SetBool("walk", true);
        ff.transform.GetChild(2).GetComponent<Animator>().SetBool("walk", true);
        OpenGateButton.SetActive(false);
    }


    //trigger
    private void OnTriggerEnter(Collider other)
    {
        // Only a collider tagged "Player" starts or cancels the parking countdown.
        if (other.GetComponent<Collider>().tag.Equals("Player"))
        {
            isInParkingPosition = true;
            this.parkingImage.gameObject.SetActive(true);
            print("Enter" + isInParkingPosition);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("Player"))
        {
            isInParkingPosition = false;
            parkingImage.fillAmount = 0; this.parkingImage.gameObject.SetActive(false);
            print("exit" + isInParkingPosition);
        }
       
    }
    void pluspoint()
    {
        PlusPoint.SetActive(false);
        Destroy(gameObject);
    }

}
