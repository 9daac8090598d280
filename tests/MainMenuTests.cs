/*
 * Checks the main menu scripts: the menu's start-up, its rate and exit prompts, its buttons, the
 * settings screen, the menu camera, the music object and the slideshow. Menu loads MainMenu, adds
 * the objects the menu looks up and runs one frame, so each Menu call counts as one launch. The
 * tests then call the public button methods, press keys through Host or run frames. They read
 * active objects, PlayerPrefs, QualitySettings and the URL or quit flag that Host records.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MainMenuTests : EngineTest
{
    [Fact]
    public void MenuStartShowsTheRateDialogOnTheThirdLaunchAndRestoresSettings()
    {
        // The start-up inputs are sound2 5, quality 2 and a stopped clock. The menu should restore
        // time to 1, quality to 0 and sound to 2, make the ads ready and spawn Env(Clone).
        PlayerPrefs.SetInt("sound2", 5);
        QualitySettings.SetQualityLevel(2);
        Time.timeScale = 0f;
        Menu();
        Assert.True(Active("Env(Clone)"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Advertisement.IsReady());
        Assert.True(Active("MainMenuButtons"));
        Assert.False(Active("RateUsDialog"));
        Assert.Equal(2, PlayerPrefs.GetInt("sound"));
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        // Launch counting: the second launch still hides the rate dialog. The third shows it in
        // place of the menu buttons, leaving the counter at 4.
        Menu();
        Assert.False(Active("RateUsDialog"));
        Menu();
        Assert.True(Active("RateUsDialog"));
        Assert.False(Active("MainMenuButtons"));
        Assert.Equal(4, PlayerPrefs.GetInt("ShowRateDialog"));
    }

    [Fact]
    public void RateDialogStaysAwayOnceRated()
    {
        // A counter of 6 is past the third launch, but AlreadyRated 1 keeps the dialog hidden
        // while the counter still rises to 7. Sound follows sound2 1 here.
        PlayerPrefs.SetInt("ShowRateDialog", 6);
        PlayerPrefs.SetInt("AlreadyRated", 1);
        PlayerPrefs.SetInt("sound2", 1);
        Menu();
        Assert.False(Active("RateUsDialog"));
        Assert.Equal((7, 1), (PlayerPrefs.GetInt("ShowRateDialog"), PlayerPrefs.GetInt("sound")));
    }

    [Fact]
    public void MenuButtonsSwitchPanelsAndSaveTheMode()
    {
        MainMenuScriptNew menu = Menu();
        // Play sounds the click and opens mode selection. Carrier and Free store SelectedMode 1 or
        // 2 and set timeMode to match. Settings shows panellMain in place of panellMode.
        menu.PlayButtonClicked();
        Assert.True(GameObject.Find("buttonclick").GetComponent<AudioSource>().isPlaying);
        Assert.True(Active("ModeSelection"));
        menu.BackButtonClicked();
        Assert.False(Active("ModeSelection"));
        menu.CarrierModeClicked();
        Assert.Equal((1, true), (PlayerPrefs.GetInt("SelectedMode"), GameplayScript.timeMode));
        Assert.True(Active("SettingMode") && Active("panellMode") && !Active("panellMain"));
        menu.FreeModeClicked();
        Assert.Equal((2, false), (PlayerPrefs.GetInt("SelectedMode"), GameplayScript.timeMode));
        menu.OnSettingClicked();
        Assert.True(Active("SettingMode") && Active("panellMain") && !Active("panellMode"));
        menu.MoreAppsButtonClicked();
        Assert.Equal("market://search?q=pub:Example Studio", Host.OpenedURL);
    }

    [Fact]
    public void RatePromptOpensOnEscapeAndClosesByLikeOrLater()
    {
        MainMenuScriptNew menu = Menu();
        // Escape, read in a frame, opens the rate prompt. Later brings the menu buttons back at
        // once, but the dialog closes only after 1.5 s, and nothing is rated or opened.
        Host.Press(KeyCode.Escape);
        Host.Frame(0.05f);
        Assert.True(Active("RateUsDialog") && !Active("MainMenuButtons"));
        menu.LaterButtonClicked();
        Assert.True(Active("MainMenuButtons") && Active("RateUsDialog"));
        Run(1.5f);
        Assert.False(Active("RateUsDialog"));
        Assert.Equal((0, null), (PlayerPrefs.GetInt("AlreadyRated"), Host.OpenedURL));
        menu.ShowRateDialog();
        // Like marks the game as rated, opens the store page and turns off the dialog's Show
        // animation.
        menu.LikeButtonClicked();
        Assert.Equal((1, "market://details?id=com.example.busgame"), (PlayerPrefs.GetInt("AlreadyRated"), Host.OpenedURL));
        Assert.True(Active("MainMenuButtons"));
        Assert.False(menu.Objanim.GetBool("Show"));
    }

    [Fact]
    public void ExitPromptShowsAnAdAndQuitsOnYes()
    {
        MainMenuScriptNew menu = Menu();
        // Quit shows an ad along with the exit dialog. After No the dialog stays up through 1.4 s
        // and is gone by 1.6 s. Yes records a quit with Host.
        menu.QuitButtonClicked();
        Assert.True(Active("ExitDialog") && !Active("MainMenuButtons"));
        Assert.Contains("Ad shown", console.ToString());
        menu.NoButtonClicked();
        Assert.True(Active("MainMenuButtons"));
        Run(1.4f);
        Assert.True(Active("ExitDialog"));
        Run(0.2f);
        Assert.False(Active("ExitDialog"));
        menu.YesButtonClicked();
        Assert.True(Host.HasQuit);
    }

    /// <summary>
    /// Check marks in display order. Shown lists the active ones in this order, so a mark missing
    /// from the string is hidden.
    /// </summary>
    static readonly string[] Marks = { "buttonschecked", "steeringchecked", "tiltchecked", "chkday", "chknight", "chkrain", "chksunny", "chklow", "chkMedium", "chkHigh", "soundON", "soundOFF" };

    static string Shown()
    {
        return string.Join(",", Marks.Where(Active));
    }

    [Fact]
    public void SettingsScreenRestoresAndSavesEachChoice()
    {
        Add<AudioSource>("buttonclick");
        ModeSelctSetting settings = Make<ModeSelctSetting>("Settings");
        Host.Frame(0.05f);
        // The first start shows steering, day, sunny, low quality and sound on.
        Assert.Equal("steeringchecked,chkday,chksunny,chklow,soundON", Shown());
        settings.TiltOptionClicked();
        settings.Snowclick();
        settings.Highclick();
        settings.nightclick();
        settings.soundoffclick();
        // Marks has no entry for snow, so after Snowclick neither rain nor sunny is checked. The
        // keys record Controls 3, tilt on, weather 2, graphic 3, daynight 2, sound and sound2 at
        // 2, and quality level 2.
        Assert.Equal("tiltchecked,chknight,chkHigh,soundOFF", Shown());
        Assert.Equal((3, 1, 2, 3, 2, 2, 2), (PlayerPrefs.GetInt("Controls"), PlayerPrefs.GetInt("tiltEnabled"), PlayerPrefs.GetInt("weather"),
            PlayerPrefs.GetInt("graphic"), PlayerPrefs.GetInt("daynight"), PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("sound2")));
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        // Switching back to buttons, rain, medium and sound on gives Controls 1, tilt off, weather
        // 1 and quality 1, while night stays checked.
        settings.ButtonsOptionClicked();
        settings.Rainclick();
        settings.Mediumclick();
        settings.soundOnclick();
        Assert.Equal("buttonschecked,chknight,chkrain,chkMedium,soundON", Shown());
        Assert.Equal((1, 0, 1, 1), (PlayerPrefs.GetInt("Controls"), PlayerPrefs.GetInt("tiltEnabled"), PlayerPrefs.GetInt("weather"), QualitySettings.GetQualityLevel()));
        settings.MainOKbttn();
        Assert.False(Active("setting"));

        // A new MainMenu scene and a new settings script read the saved keys back and show the
        // same marks. Modekbttn then loads BusSelection.
        Application.LoadLevel("MainMenu");
        Add<AudioSource>("buttonclick");
        settings = Make<ModeSelctSetting>("Settings");
        Host.Frame(0.05f);
        Assert.Equal("buttonschecked,chknight,chkrain,chkMedium,soundON", Shown());
        settings.Modekbttn();
        Assert.Equal("BusSelection", Application.loadedLevelName);
    }

    [Fact]
    public void MenuCameraEasesTowardItsMount()
    {
        MenuCamControl menuCamera = Add<MenuCamControl>("Camera");
        menuCamera.currentMount = Obj("Mount").transform;
        menuCamera.currentMount.position = new Vector3(10, 0, 0);
        // With the mount at 10, one frame moves the camera from 0 to 1, a tenth of the gap. After
        // switching to Other at the origin, the next frame moves it from 1 to 0.9, again a tenth.
        Host.Frame(0.05f);
        Assert.Equal(new Vector3(1, 0, 0), menuCamera.transform.position);
        menuCamera.setMount(Obj("Other").transform);
        Host.Frame(0.05f);
        Assert.Equal(0.9f, menuCamera.transform.position.x, 5);
    }

    /// <summary>
    /// Makes a music object that is its own music target, tagged Music and carrying an AudioSource.
    /// </summary>
    static Music MusicObject()
    {
        Music music = Add<Music>("Music");
        music.gameObject.tag = "Music";
        music.music = music.gameObject;
        music.gameObject.AddComponent<AudioSource>();
        return music;
    }

    [Fact]
    public void MusicPlaysThroughSceneLoadsOnceAndFollowsTheSoundKey()
    {
        PlayerPrefs.SetInt("sound", 1);
        Music music = MusicObject();
        Host.Frame(0.05f);
        Assert.True(music.GetComponent<AudioSource>().isPlaying);
        // After Level1 loads, a second music object is made. One frame later only the first
        // remains under the tag.
        Application.LoadLevel("Level1");
        MusicObject();
        Host.Frame(0.05f);
        Assert.Equal(new[] { music.gameObject }, GameObject.FindGameObjectsWithTag("Music"));
        // Setting sound to 2 switches the source off and stops it on the next frame.
        PlayerPrefs.SetInt("sound", 2);
        Host.Frame(0.05f);
        Assert.False(music.GetComponent<AudioSource>().enabled || music.GetComponent<AudioSource>().isPlaying);
    }
}

public class SlideshowTests : EngineTest
{
    [Fact]
    public void SlideshowShowsOneImageAtATimeEverySixSeconds()
    {
        MainMenuAnimationScript show = Add<MainMenuAnimationScript>("Slideshow");
        string[] names = { "img1", "img2", "img3", "img4" };
        GameObject[] images = names.Select(n => Obj(n, active: false)).ToArray();
        (show.img1, show.img2, show.img3, show.img4) = (images[0], images[1], images[2], images[3]);
        string Shown() => string.Join(",", names.Where(Active));
        Host.Frame(0.05f);
        Assert.Equal("img1", Shown());
        // One frame shows img1 alone. Every further 6 s (120 frames) shows the next image alone,
        // wrapping from img4 back to img1.
        foreach (string expected in new[] { "img2", "img3", "img4", "img1" })
        {
            Run(6);
            Assert.Equal(expected, Shown());
        }
    }
}
