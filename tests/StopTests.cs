using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StopTests : EngineTest
{
    /// <summary>
    /// A level with a bus stop at (10, 0, 20): a marker, three walkers under "Characters", six
    /// more under "Characters1", the door trigger and the seats "Sitting1"; SelectedBus is unset.
    /// </summary>
    static ParkingPositionScript Stop(out Collider[] walkers)
    {
        PlayerPrefs.SetInt("CurrentLevel", 1);
        Level();
        ParkingPositionScript stop = Add<ParkingPositionScript>("Stop");
        stop.transform.position = new Vector3(10, 0, 20);
        Obj("StopMarker", stop.gameObject);
        stop.parkingImage = Add<Image>("Gauge", active: false);
        stop.parkingImage.fillAmount = 0;
        stop.MainCamera = Obj("DriveCamera");
        stop.ParkingCamera = Obj("ParkingCamera", active: false);
        stop.Buses = new[] { Bus };
        stop.ProtocolCars = new[] { Add<SWS.splineMove>("Escort").gameObject };
        stop.ProtocolCars[0].GetComponent<SWS.splineMove>().enabled = false;
        stop.OpenGateButton = Obj("OpenDoor", active: false);
        stop.Characters = Obj("Characters", stop.gameObject);
        GameObject others = Obj("Characters1", stop.gameObject);
        walkers = Enumerable.Range(0, 9).Select(i => Add<Collider>("Walker" + i, i < 3 ? stop.Characters : others)).ToArray();
        foreach (Collider walker in walkers)
        {
            walker.gameObject.tag = "passengers";
            walker.gameObject.AddComponent<Animator>();
            walker.gameObject.AddComponent<SWS.splineMove>().enabled = false;
        }
        GameObject[] finals = Many(5, "Final", active: false);
        (stop.bus1FinalPosition, stop.bus2FinalPosition, stop.bus3FinalPosition, stop.bus4FinalPosition, stop.bus5FinalPosition) = (finals[0], finals[1], finals[2], finals[3], finals[4]);
        stop.PlusPoint = Obj("PlusPoint", active: false);
        stop.pluspointText = Add<Text>("PlusText");
        stop.xpText = Add<Text>("XpText");
        stop.busanim = new[] { Add<Animator>("Doors").gameObject };
        Add<PassengerEndPosition>("DoorTrigger");
        Many(3, "Seat", Obj("Sitting1"), false);
        Run(0.05f);
        Play();
        return stop;
    }

    [Fact]
    public void BusStopParksTheBusBoardsThreePassengersAndResumesDriving()
    {
        ParkingPositionScript stop = Stop(out Collider[] walkers);
        GameplayScript game = Object.FindObjectOfType<GameplayScript>();
        Touch(stop, Player);
        Run(1.1f);
        Assert.Equal((10f, 20f), (Bus.transform.position.x, Bus.transform.position.z));
        Assert.True(Bus.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Active("ParkingCamera") && Active("OpenDoor") && !Active("DriveCamera") && !Active("StopMarker"));
        Assert.DoesNotContain(game.GameButtons, b => b.activeSelf);

        stop.DoorOpenButtonClicked();
        Assert.All(walkers.Take(3), w => Assert.True(w.GetComponent<SWS.splineMove>().enabled && w.GetComponent<Animator>().GetBool("walk")));
        Component door = GameObject.Find("DoorTrigger").transform;
        for (int i = 0; i < 3; i++)
        {
            Touch(door, walkers[i]);
            Assert.False(walkers[i].gameObject.activeSelf);
            Assert.True(Active("Seat" + i));
        }
        Host.Frame(0.05f);
        Assert.True(GameObject.Find("Doors").GetComponent<Animator>().GetBool("close"));
        Run(3);
        Assert.True(game.GameButtons[0].activeSelf);
        Assert.False(game.GameButtons[14].activeSelf);
        Assert.True(Active("DriveCamera") && !Active("ParkingCamera") && Active("Final0") && Active("PlusPoint"));
        Assert.True(GameObject.Find("Escort").GetComponent<SWS.splineMove>().enabled);
        Assert.True(WheelRotateScript.isRotate && FailScript3.isdis);
        Assert.False(Bus.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(100, PlayerPrefs.GetInt("crash"));
        Assert.Equal(("You Done Nice Job  100", "100"), (stop.pluspointText.text, stop.xpText.text));
        Run(3);
        Assert.False(Active("Stop") || Active("PlusPoint"));
        Assert.DoesNotContain("Exception", console.ToString());
    }

    [Fact]
    public void SecondDoorSendsOtherPassengersWithoutSeats()
    {
        ParkingPositionScript stop = Stop(out Collider[] walkers);
        stop.DoorOpenButtonClicked2();
        Assert.All(walkers.Skip(6), w => Assert.True(w.GetComponent<SWS.splineMove>().enabled && w.GetComponent<Animator>().GetBool("walk2")));
        Touch(GameObject.Find("DoorTrigger").transform, walkers[6]);
        Assert.False(Active("Seat0"));
        Assert.False(Active("OpenDoor"));
    }
}
