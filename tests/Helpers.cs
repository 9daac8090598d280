using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
    /// Makes an object carrying T and fills T's empty public GameObject and component fields, each
    /// with a new object named after the field: an inactive one, or one carrying that component.
    /// </summary>
    protected static T Make<T>(string name) where T : MonoBehaviour
    {
        T script = Add<T>(name);
        foreach (FieldInfo field in typeof(T).GetFields().Where(f => !f.IsStatic && f.GetValue(script) == null))
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(script, Obj(field.Name, active: false));
            }
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
            {
                field.SetValue(script, AddTo.MakeGenericMethod(field.FieldType).Invoke(Obj(field.Name), null));
            }
        }
        return script;
    }

    static readonly MethodInfo AddTo = typeof(GameObject).GetMethod("AddComponent");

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
        MainMenuScriptNew menu = Make<MainMenuScriptNew>("Menu");
        Host.Frame(0.05f);
        return menu;
    }

    /// <summary>
    /// The "Level1" scene at the given CurrentLevel: its shared objects and its GameplayScript with three levels, the bus "Bus1"
    /// and its collider "BusBody"; no frame has run yet.
    /// </summary>
    protected static GameplayScript Level(int currentLevel = 1)
    {
        PlayerPrefs.SetInt("CurrentLevel", currentLevel);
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
        GameplayScript game = Make<GameplayScript>("Gameplay");
        game.Buses.SetActive(true);
        GameObject bus = Obj("Bus1", game.Buses);
        bus.tag = "Bus";
        bus.AddComponent<Rigidbody>();
        Player = MakePlayer(bus);
        game.GameButtons = Many(15, "Button");
        game.Levels = Many(3, "Level");
        game.LevelBusPositions = Many(3, "BusStart", active: false);
        game.BusParkingPosition = Many(3, "ParkingMarker");
        foreach (GameObject marker in game.BusParkingPosition)
        {
            Many(5, marker.name + "Bus", marker, false);
        }
        game.LevelTime = new float[] { 125, 90, 60 };
        game.start.SetActive(true);
        game.vide.SetActive(true);
        game.failanim = new[] { Add<Animator>("FailAnim").gameObject };
        game.companim = new[] { Add<Animator>("CompleteAnim").gameObject };
        game.GameFailDialog.AddComponent<GameFailScript>();
        game.GameCompleteDialog.AddComponent<GameCompleteScript>().stars = Many(3, "Star", active: false);
        game.DisatanceImg.maxValue = 50;
        Add<Image>("DistanceFill", game.DisatanceImg.gameObject);
        Make<ObjectiveDialogScript>("Objective").Objanim = new[] { Add<Animator>("ObjectiveAnim").gameObject };
        return game;
    }

    protected static Collider Player;

    /// <summary>
    /// The bus's collider "BusBody", tagged "Player".
    /// </summary>
    protected static Collider MakePlayer(GameObject bus = null)
    {
        Collider player = Add<Collider>("BusBody", bus);
        player.gameObject.tag = "Player";
        return player;
    }

    protected static GameObject Bus => Player.transform.parent.gameObject;

    /// <summary>
    /// The player presses OK on the objective dialog, and play begins.
    /// </summary>
    protected static void Play()
    {
        UnityEngine.Object.FindObjectOfType<ObjectiveDialogScript>().OkButtonClicked();
    }

    /// <summary>
    /// The background music object, kept through scene loads as its Music script keeps it.
    /// </summary>
    protected static void KeptMusic()
    {
        GameObject music = Obj("Music");
        music.tag = "Music";
        UnityEngine.Object.DontDestroyOnLoad(music);
    }

    protected static void Touch(Component trigger, Component other)
    {
        trigger.gameObject.SendMessage("OnTriggerEnter", other);
    }
}
