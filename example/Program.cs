/*
 * Sets up the main menu by hand: it loads "MainMenu", builds the objects and script links the menu
 * scripts use, then runs one short frame so that scripts on active objects wake. After that it
 * reads commands from standard input, one a line. Each command names a public method declared on
 * one of the five scripts, with an optional int. After each call it runs two seconds of frames and
 * prints the names of the made objects that are active in the hierarchy. The loop ends at end of
 * input, when a call loads a scene other than "MainMenu", or once Application.Quit has been
 * called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does Unity's part at launch for the main menu. It loads "MainMenu", makes the objects
/// that the menu's scripts use as the scene would hold them, then plays the clicks read from
/// standard input, one a line: a public method of those scripts, with an int argument where the
/// method takes one.
/// </summary>
public static class Program
{
    /// <summary>
    /// Every object Make creates, in creation order; ShowActive reads only this list, so objects
    /// the scripts create themselves never appear in its output.
    /// </summary>
    static readonly List<GameObject> objects = new List<GameObject>();

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        objects.Add(go);
        return go;
    }

    /// <summary>
    /// Runs fixed 0.05 s frames, twenty per second asked: 2 seconds gives 40 frames, and a
    /// fractional count is rounded up because the loop runs while i is below seconds * 20.
    /// </summary>
    static void RunSeconds(float seconds)
    {
        for (int i = 0; i < seconds * 20; i++)
        {
            Host.Frame(0.05f);
        }
    }

    static void ShowActive()
    {
        Console.WriteLine("Active: " + string.Join(", ", objects.Where(o => o.activeInHierarchy).Select(o => o.name)));
    }

    public static void Main()
    {
        // Loading comes first because a load destroys every root object not kept, so objects made
        // after it survive; it also sets loadedLevelName to "MainMenu", which the loop compares
        // after each click.
        Application.LoadLevel("MainMenu");
        Make("buttonclick").AddComponent<AudioSource>();
        Make("AdsCalling").AddComponent<AdsCalling>();
        GameObject musicObject = Make("Music");
        musicObject.tag = "Music";
        musicObject.AddComponent<AudioSource>();
        Music music = musicObject.AddComponent<Music>();
        music.music = musicObject;

        MainMenuScriptNew menu = Make("Menu").AddComponent<MainMenuScriptNew>();
        menu.MainMenuButtons = Make("MainMenuButtons", active: false);
        menu.RateUsDialog = Make("RateUsDialog", active: false);
        menu.Objanim = menu.RateUsDialog.AddComponent<Animator>();
        menu.ExitDialog = Make("ExitDialog", active: false);
        menu.Exitanim = menu.ExitDialog.AddComponent<Animator>();
        menu.ModeSelection = Make("ModeSelection", active: false);
        menu.SettingMode = Make("SettingMode", active: false);
        // The two panels are children of SettingMode, so although active themselves they count as
        // active only once SettingMode is, and the marks below only once both are.
        menu.panellMain = Make("panellMain", menu.SettingMode);
        menu.panellMode = Make("panellMode", menu.SettingMode);

        ModeSelctSetting settings = menu.SettingMode.AddComponent<ModeSelctSetting>();
        settings.setting = menu.SettingMode;
        // The mode panel holds the day and weather choices, the settings panel the rest.
        GameObject[] marks = new[] { "chkday", "chknight", "chkrain", "chksunny" }.Select(name => Make(name, menu.panellMode, false))
            .Concat(new[] { "buttonschecked", "steeringchecked", "tiltchecked", "chklow", "chkMedium", "chkHigh", "soundON", "soundOFF" }.Select(name => Make(name, menu.panellMain, false)))
            .ToArray();
        (settings.chkday, settings.chknight, settings.chkrain, settings.chksunny) = (marks[0], marks[1], marks[2], marks[3]);
        (settings.buttonschecked, settings.steeringchecked, settings.tiltchecked) = (marks[4], marks[5], marks[6]);
        (settings.chklow, settings.chkMedium, settings.chkHigh, settings.soundON, settings.soundOFF) = (marks[7], marks[8], marks[9], marks[10], marks[11]);

        MainMenuAnimationScript slideshow = Make("Slideshow").AddComponent<MainMenuAnimationScript>();
        slideshow.img1 = Make("img1", slideshow.gameObject, false);
        slideshow.img2 = Make("img2", slideshow.gameObject, false);
        slideshow.img3 = Make("img3", slideshow.gameObject, false);
        slideshow.img4 = Make("img4", slideshow.gameObject, false);

        MenuCamControl menuCamera = Make("Main Camera").AddComponent<MenuCamControl>();
        menuCamera.currentMount = Make("CameraMount").transform;
        menuCamera.currentMount.position = new Vector3(0, 2, -10);

        MonoBehaviour[] scripts = { menu, settings, slideshow, menuCamera, music };
        // One frame gives Awake, OnEnable and Start to scripts on active objects; the settings
        // script sits on inactive SettingMode, so it wakes only in the first frame after something
        // activates it.
        RunSeconds(0.05f);
        Console.WriteLine("Main menu started.");
        ShowActive();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Only methods declared by the script class itself count, not inherited ones such as
            // Invoke; a method matches when it takes no parameters or its first is an int, and the
            // first match in the order of scripts wins when two share a name.
            MethodInfo click = scripts.SelectMany(s => s.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                .FirstOrDefault(m => words.Length > 0 && m.Name == words[0] && (m.GetParameters().Length == 0 || m.GetParameters()[0].ParameterType == typeof(int)));
            if (click == null)
            {
                Console.WriteLine("Unknown click: " + line);
                continue;
            }
            // A command "Foo 3" passes 3; without a second word an int method gets 0, and words
            // after the second are ignored.
            object[] arguments = click.GetParameters().Length == 0 ? null : new object[] { words.Length > 1 ? int.Parse(words[1]) : 0 };
            Console.WriteLine("> " + line);
            // DeclaredOnly makes DeclaringType the script's own type, so this picks the instance
            // whose method matched.
            click.Invoke(scripts.First(s => s.GetType() == click.DeclaringType), arguments);
            // A click that loads another scene has already destroyed the menu objects that were
            // not kept, and nothing builds the new scene, so the loop stops.
            if (Application.loadedLevelName != "MainMenu")
            {
                Console.WriteLine("Scene \"" + Application.loadedLevelName + "\" loaded; there are no scene files here, so the start ends.");
                return;
            }
            RunSeconds(2f);
            ShowActive();
            // Set by Application.Quit; it is checked only after the two seconds of frames, so
            // Invokes due within them still run.
            if (Host.HasQuit)
            {
                return;
            }
        }
    }
}
