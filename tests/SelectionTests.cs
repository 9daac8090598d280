/*
 * Drives the level selection, scrolling selection and environment screens through their button
 * handlers, then checks the saved PlayerPrefs values, the loaded scene and which objects are
 * active. In the first test, totalLevels is set and the lock, panel and big-button arrays are
 * filled before the first frame, so the screen builds its locks from them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : EngineTest
{
    [Fact]
    public void LevelSelectionLocksLevelsAndPlaysAnUnlockedOne()
    {
        // With three levels unlocked, the first frame is expected to hide locks 0 to 2 and show
        // locks 3 to 9.
        PlayerPrefs.SetInt("totalLevels", 3);
        Menu();
        Application.LoadLevel("LevelSelection");
        Add<AudioSource>("buttonclick");
        Add<AdsCalling>("Ads");
        Image loading = Add<Image>("Loading");
        loading.enabled = false;
        LevelSelectionScript selection = Make<LevelSelectionScript>("Selection");
        (selection.locks, selection.LVL, selection.BButton) = (Many(10, "Lock"), Many(10, "Panel"), Many(10, "Big"));
        Host.Frame(0.05f);
        Assert.True(!Active("Lock2") && Active("Lock3") && Active("Lock9"));
        // Button indices are zero-based and the stored level is one-based, so index 4 saves
        // CurrentLevel 5.
        selection.LevelButtonClicked(4);
        Assert.Equal(5, PlayerPrefs.GetInt("CurrentLevel"));
        // Index 4 is past the three unlocked levels, so its panel and big button light up but the
        // play button stays hidden.
        Assert.True(Active("Panel4") && !Active("Panel0") && Active("Big4") && !Active("Big0") && !Active("playbtn"));
        selection.LevelButtonClicked(1);
        Assert.True(Active("Panel1") && !Active("Panel4") && Active("playbtn"));
        selection.playbtnclick();
        Assert.True(loading.enabled);
        // Playing is delayed: half a second in, the ad has shown but the scene is unchanged; after
        // another half second Level1 loads with CurrentLevel 2 from index 1.
        Run(0.5f);
        Assert.Contains("Ad shown", console.ToString());
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        Run(0.5f);
        Assert.Equal(("Level1", 2), (Application.loadedLevelName, PlayerPrefs.GetInt("CurrentLevel")));
        Add<AudioSource>("buttonclick");
        selection.BackButtonClicked();
        Assert.Equal("BusSelection", Application.loadedLevelName);
    }

    [Fact]
    public void ScrollSelectionAndEnvironmentLeadToTheBusSelection()
    {
        Add<AudioSource>("buttonclick");
        Image loading = Add<Image>("Loading");
        loading.enabled = false;
        LevelSelectionScriptScroll scroll = Add<LevelSelectionScriptScroll>("Scroll");
        // The scroll screen also adds one (index 2 saves level 3) and goes straight to the
        // environment screen with the loading image on.
        scroll.LevelButtonClicked(2);
        Assert.Equal((3, true, "Environment Selection"), (PlayerPrefs.GetInt("CurrentLevel"), loading.enabled, Application.loadedLevelName));
        EnvironmentHandler environments = Add<EnvironmentHandler>("Environments");
        environments.EnvironmentButtonClicked(2);
        // Environment indices are stored as given, with no offset.
        Assert.Equal((2, "BusSelection"), (GameConstants.enviormentNo, Application.loadedLevelName));
        environments.BackButtonClicked();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Add<AudioSource>("buttonclick");
        scroll.BackButtonClicked();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
