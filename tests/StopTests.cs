/*
 * Tests the bus stop, the final stop and the level-complete trigger. Each test builds a scene,
 * touches triggers with the player's collider and advances time, then checks bus position and
 * physics, cameras, door and walker animator flags, seats, PlayerPrefs and UI text. The Stop
 * helper gives both bus stop tests the same setup. The stops are expected to park the bus about a
 * second after it enters, and to reset their gauge if it leaves earlier.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StopTests : EngineTest
{
    /// <summary>
    /// A level with a bus stop at (10, 0, 20): its fields, a marker, three walkers under "Characters", six
    /// more under "Characters1", the door trigger and the seats "Sitting1"; SelectedBus is unset.
    /// </summary>
    static ParkingPositionScript Stop(out Collider[] walkers)
    {
        Level();
        ParkingPositionScript stop = Make<ParkingPositionScript>("Stop");
        stop.transform.position = new Vector3(10, 0, 20);
        Obj("StopMarker", stop.gameObject);
        // The parking gauge starts empty so the timed fill begins from zero.
        stop.parkingImage.fillAmount = 0;
        stop.MainCamera.SetActive(true);
        stop.Buses = new[] { Bus };
        stop.ProtocolCars = new[] { Add<SWS.splineMove>("Escort").gameObject };
        stop.ProtocolCars[0].GetComponent<SWS.splineMove>().enabled = false;
        stop.Characters = Obj("Characters", stop.gameObject);
        GameObject others = Obj("Characters1", stop.gameObject);
        // Walkers 0 to 2 belong to the first door's group and walkers 3 to 8 to the second.
        walkers = Enumerable.Range(0, 9).Select(i => Add<Collider>("Walker" + i, i < 3 ? stop.Characters : others)).ToArray();
        foreach (Collider walker in walkers)
        {
            walker.gameObject.tag = "passengers";
            walker.gameObject.AddComponent<Animator>();
            walker.gameObject.AddComponent<SWS.splineMove>().enabled = false;
        }
        stop.busanim = new[] { Add<Animator>("Doors").gameObject };
        Add<PassengerEndPosition>("DoorTrigger");
        // The seats start inactive so each boarding can be seen switching one on.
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
        // After 1.1 seconds inside the trigger, the bus is expected to snap to the stop's x and z
        // (10, 20) and become kinematic.
        Touch(stop, Player);
        Run(1.1f);
        Assert.Equal((10f, 20f), (Bus.transform.position.x, Bus.transform.position.z));
        Assert.True(Bus.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Active("ParkingCamera") && Active("OpenGateButton") && !Active("MainCamera") && !Active("StopMarker"));
        Assert.DoesNotContain(game.GameButtons, b => b.activeSelf);

        stop.DoorOpenButtonClicked();
        // The first door moves only the three walkers under Characters, each with the walk flag
        // set.
        Assert.All(walkers.Take(3), w => Assert.True(w.GetComponent<SWS.splineMove>().enabled && w.GetComponent<Animator>().GetBool("walk")));
        Component door = GameObject.Find("DoorTrigger").transform;
        // Boarding goes in order: walker i hides itself and shows Seat i.
        for (int i = 0; i < 3; i++)
        {
            Touch(door, walkers[i]);
            Assert.False(walkers[i].gameObject.activeSelf);
            Assert.True(Active("Seat" + i));
        }
        // One frame after the third boarding, the doors are told to close.
        Host.Frame(0.05f);
        Assert.True(GameObject.Find("Doors").GetComponent<Animator>().GetBool("close"));
        // Three seconds later, driving resumes. The first game button returns, button 14 stays
        // hidden, the escort moves again and 100 is saved as crash and shown in both texts.
        Run(3);
        Assert.True(game.GameButtons[0].activeSelf);
        Assert.False(game.GameButtons[14].activeSelf);
        Assert.True(Active("MainCamera") && !Active("ParkingCamera") && Active("bus1FinalPosition") && Active("PlusPoint"));
        Assert.True(GameObject.Find("Escort").GetComponent<SWS.splineMove>().enabled);
        Assert.True(WheelRotateScript.isRotate && FailScript3.isdis);
        Assert.False(Bus.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(100, PlayerPrefs.GetInt("crash"));
        Assert.Equal(("You Done Nice Job  100", "100"), (stop.pluspointText.text, stop.xpText.text));
        // After another three seconds, the stop and the bonus text are expected to be gone.
        Run(3);
        Assert.False(Active("Stop") || Active("PlusPoint"));
        Assert.DoesNotContain("Exception", console.ToString());
    }

    [Fact]
    public void SecondDoorSendsOtherPassengersWithoutSeats()
    {
        ParkingPositionScript stop = Stop(out Collider[] walkers);
        stop.DoorOpenButtonClicked2();
        // The second door starts walkers 6 to 8 with the walk2 flag instead of walk.
        Assert.All(walkers.Skip(6), w => Assert.True(w.GetComponent<SWS.splineMove>().enabled && w.GetComponent<Animator>().GetBool("walk2")));
        Touch(GameObject.Find("DoorTrigger").transform, walkers[6]);
        // A walker from the second group boards without turning on a seat.
        Assert.False(Active("Seat0"));
        Assert.False(Active("OpenGateButton"));
    }
}

public class FinalStopTests : EngineTest
{
    [Fact]
    public void FinalStopBoardsTwoPassengersAndCompletesTheLevel()
    {
        Level();
        FinalPositionScript stop = Make<FinalPositionScript>("FinalStop");
        Obj("StopMarker", stop.gameObject);
        stop.MainCamera.SetActive(true);
        stop.Buses = new[] { Bus };
        stop.ProtocolCars = new[] { Add<SWS.splineMove>("Escort").gameObject };
        stop.busanim = new[] { Add<Animator>("Doors").gameObject };
        // Passengers start hidden and are expected to appear on their own after parking, without a
        // door button.
        stop.Characters = Obj("Characters", stop.gameObject, false);
        Collider[] walkers = Enumerable.Range(0, 6).Select(i => Add<Collider>("Walker" + i, stop.Characters)).ToArray();
        foreach (Collider walker in walkers)
        {
            walker.gameObject.tag = "passengers";
            walker.gameObject.AddComponent<Animator>();
            walker.gameObject.AddComponent<SWS.splineMove>().enabled = false;
        }
        Many(3, "SeatA", Obj("Sitting1"));
        Many(3, "SeatB", Obj("Sitting2"));
        Component door = Add<PassengerEndPositionFinalPosition>("DoorTrigger");
        Run(0.05f);
        Play();
        // The flag is set true here, so the later false check shows the final stop clears it.
        WheelRotateScript.isRotate = true;
        Touch(stop, Player);
        Run(1.1f);
        Assert.True(Bus.GetComponent<Rigidbody>().isKinematic && Active("ParkingCamera") && !Active("StopMarker"));
        // At the final stop the doors open by themselves once the bus is parked.
        Assert.True(GameObject.Find("Doors").GetComponent<Animator>().GetBool("open"));
        Run(1.5f);
        // All seats in both rows are expected to stay inactive.
        Assert.True(Active("Characters") && !Active("SeatA0") && !Active("SeatB2"));
        Assert.All(walkers, w => Assert.True(w.GetComponent<SWS.splineMove>().enabled && w.GetComponent<Animator>().GetBool("walk")));
        // Two boardings are enough to close the doors, free the bus and finish the level.
        Touch(door, walkers[0]);
        Touch(door, walkers[1]);
        Host.Frame(0.05f);
        Assert.True(GameObject.Find("Doors").GetComponent<Animator>().GetBool("close"));
        Assert.False(Bus.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal((100, "100"), (PlayerPrefs.GetInt("crash"), stop.xpText.text));
        Assert.False(GameObject.Find("Escort").GetComponent<SWS.splineMove>().enabled || WheelRotateScript.isRotate);
        Assert.True(Active("warehouse") && GameObject.Find("completeImg").GetComponent<Image>().enabled);
        Run(3);
        Assert.True(Active("GameCompleteDialog"));
        Assert.DoesNotContain("Exception", console.ToString());
    }

    [Fact]
    public void LeavingAStopBeforeTheGaugeFillsResetsIt()
    {
        Level();
        FinalPositionScript stop = Make<FinalPositionScript>("FinalStop");
        stop.parkingImage.fillAmount = 0;
        stop.Buses = new[] { Bus };
        Run(0.05f);
        Touch(stop, Player);
        // Leaving at 0.6 seconds, before the 1.1-second park, empties and hides the gauge.
        Run(0.6f);
        stop.gameObject.SendMessage("OnTriggerExit", Player);
        Assert.Equal((0f, false), (stop.parkingImage.fillAmount, stop.parkingImage.gameObject.activeSelf));
        // The timer restarts on re-entry: 0.6 + 0.6 seconds would pass the park time if it carried
        // over, yet the bus stays free.
        Touch(stop, Player);
        Run(0.6f);
        Assert.False(Bus.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void LevelCompleteBanksCashGivesStarsAndMovesOn()
    {
        // A crash value of 40 is the score read at completion; with it, level1stars is expected to
        // be 3.
        PlayerPrefs.SetInt("crash", 40);
        GameplayScript game = Level();
        KeptMusic();
        Component finish = Add<CompleteScript2>("Finish");
        Run(0.05f);
        Play();
        // Cleared here so the Home check can show that the handler sets it again.
        BGScript.BGG = false;
        Touch(finish, Player);
        Assert.False(GameObject.Find("Main Camera").GetComponent<EVP.VehicleCameraController>().enabled);
        Assert.True(Bus.GetComponent<Rigidbody>().isKinematic && GameObject.Find("completeImg").GetComponent<Image>().enabled);
        Run(1);
        Assert.True(Active("plzwait"));
        Run(1);
        Assert.Contains("Ad shown", console.ToString());
        // Completing level 1 is expected to raise both totalLevels and CurrentLevel to 2.
        Assert.Equal((1040, 2, 2), (PlayerPrefs.GetInt("UserCash"), PlayerPrefs.GetInt("totalLevels"), PlayerPrefs.GetInt("CurrentLevel")));
        Assert.True(game.GameCompleteDialog.activeSelf);
        Run(0.7f);
        // The dialog pauses time, and Next restores timeScale to 1 before loading Level1.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Active("Star2") && PlayerPrefs.GetInt("level1stars") == 3);
        GameCompleteScript complete = game.GameCompleteDialog.GetComponent<GameCompleteScript>();
        complete.NextButtonClicked();
        Assert.Equal(("Level1", 1f), (Application.loadedLevelName, Time.timeScale));
        Add<AudioSource>("buttonclick");
        complete.HomeButtonClicked();
        Assert.True(BGScript.BGG && !Active("Music"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
