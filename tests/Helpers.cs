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
}
