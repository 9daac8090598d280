using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh engine with the console captured, and does the host's part: it makes
/// the objects that a scene would hold, fills the scripts' fields and runs frames.
/// </summary>
public abstract class EngineTest
{
    protected readonly StringWriter console = new StringWriter();

    protected EngineTest()
    {
        Host.Reset();
        Console.SetOut(console);
    }

    protected static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    protected static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    protected static GameObject[] Many(int count, string name, GameObject parent = null, bool active = true)
    {
        return Enumerable.Range(0, count).Select(i => Obj(name + i, parent, active)).ToArray();
    }

    /// <summary>
    /// Runs frames of 0.05 s for the given seconds.
    /// </summary>
    protected static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.05); i++)
        {
            Host.Frame(0.05f);
        }
    }

    protected static bool Active(string name)
    {
        return GameObject.Find(name) != null;
    }

    /// <summary>
    /// The "MainMenu" scene's menu, started by one frame.
    /// </summary>
    protected static MainMenuScriptNew Menu()
    {
        Application.LoadLevel("MainMenu");
        Add<AudioSource>("buttonclick");
        Add<AdsCalling>("Ads");
        MainMenuScriptNew menu = Add<MainMenuScriptNew>("Menu");
        menu.MainMenuButtons = Obj("MainMenuButtons", active: false);
        menu.RateUsDialog = Obj("RateUsDialog", active: false);
        menu.ExitDialog = Obj("ExitDialog", active: false);
        menu.Exitanim = Add<Animator>("ExitAnim");
        menu.Objanim = Add<Animator>("RateAnim");
        menu.SettingMode = Obj("SettingMode", active: false);
        menu.panellMain = Obj("panellMain", menu.SettingMode);
        menu.panellMode = Obj("panellMode", menu.SettingMode);
        menu.ModeSelection = Obj("ModeSelection", active: false);
        Host.Frame(0.05f);
        return menu;
    }

    /// <summary>
    /// The "Level1" scene's shared objects and its GameplayScript with two levels, the bus "Bus1"
    /// and its collider "BusBody"; no frame has run yet.
    /// </summary>
    protected static GameplayScript Level()
    {
        // A level is reached from the main menu, whose start initializes the ads.
        Menu();
        Application.LoadLevel("Level1");
        Add<AudioSource>("buttonclick");
        Add<AdsCalling>("Ads");
        Add<EVP.VehicleCameraController>("Main Camera");
        foreach (string sound in new[] { "Police Sound", "LevelFailSound", "LevelCompleteSound" })
        {
            Add<AudioSource>(sound);
        }
        foreach (string image in new[] { "failImg", "completeImg", "1s", "2s", "3s", "4s", "5s" })
        {
            Add<Image>(image).enabled = false;
        }
        GameplayScript game = Add<GameplayScript>("Gameplay");
        game.Buses = Obj("Buses");
        GameObject bus = Obj("Bus1", game.Buses);
        bus.tag = "Bus";
        bus.AddComponent<Rigidbody>();
        Obj("BusBody", bus).tag = "Player";
        Player = bus.transform.GetChild(0).gameObject.AddComponent<Collider>();
        game.GameButtons = Many(15, "Button");
        game.Levels = Many(2, "Level");
        game.LevelBusPositions = Many(2, "BusStart", active: false);
        game.BusParkingPosition = Many(2, "ParkingMarker");
        foreach (GameObject marker in game.BusParkingPosition)
        {
            Many(5, marker.name + "Bus", marker, false);
        }
        game.LevelTime = new float[] { 125, 90 };
        game.TimeText = Add<Text>("Time");
        game.LevelText = Add<Text>("LevelName");
        game.CrashText = Add<Text>("CrashText");
        game.start = Obj("StartPanel");
        game.vide = Obj("VideoPanel");
        game.ssound = Obj("GameSound");
        game.plzwait = Obj("PleaseWait", active: false);
        game.failanim = new[] { Add<Animator>("FailAnim").gameObject };
        game.companim = new[] { Add<Animator>("CompleteAnim").gameObject };
        game.GameFailDialog = Add<GameFailScript>("GameFailDialog", active: false).gameObject;
        GameCompleteScript complete = Add<GameCompleteScript>("GameCompleteDialog", active: false);
        complete.stars = Many(3, "Star", complete.gameObject, false);
        game.GameCompleteDialog = complete.gameObject;
        game.DisatanceImg = Add<Slider>("Distance", active: false);
        game.DisatanceImg.maxValue = 50;
        Add<Image>("DistanceFill", game.DisatanceImg.gameObject);
        ObjectiveDialogScript objective = Add<ObjectiveDialogScript>("Objective");
        objective.ObjectiveDialog = Obj("ObjectiveDialog", active: false);
        objective.Objanim = new[] { Add<Animator>("ObjectiveAnim").gameObject };
        objective.Steering = Obj("Steering");
        objective.LeftButton = Obj("LeftButton");
        objective.RightButton = Obj("RightButton");
        return game;
    }

    protected static Collider Player;

    protected static GameObject Bus => Player.transform.parent.gameObject;

    /// <summary>
    /// The player presses OK on the objective dialog, and play begins.
    /// </summary>
    protected static void Play()
    {
        UnityEngine.Object.FindObjectOfType<ObjectiveDialogScript>().OkButtonClicked();
    }

    protected static void Touch(Component trigger, Component other)
    {
        trigger.gameObject.SendMessage("OnTriggerEnter", other);
    }
}
