/*
 * Checks the level flow run by GameplayScript and the scripts around it: the countdown, fail
 * triggers, the police escort, level selection, the objective dialog, pausing, the rewarded video
 * and unlocking. Each fact builds a Level1 scene through Level and runs one frame so the scripts
 * start. Where play must be under way it presses OK through Play. It then advances frames and
 * reads texts, images, active objects, Time.timeScale and PlayerPrefs. PlayerPrefs persist across
 * Level calls within one fact, so keys set for one round carry into the next. GameOver lines in
 * the captured console are counted to show that a failure is handled once.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : EngineTest
{
    /// <summary>
    /// Counts lines that equal line after trailing whitespace is trimmed. A trailing \r still
    /// matches, while longer lines that merely contain the text do not count.
    /// </summary>
    static int Lines(string text, string line)
    {
        return text.Split('\n').Count(l => l.TrimEnd() == line);
    }

    [Fact]
    public void LevelClockCountsDownAndFailsTheLevelOnceAtZero()
    {
        GameplayScript game = Level();
        Run(0.05f);
        Play();
        Host.Frame(0.05f);
        // The first level allows 125 s. One frame after OK the clock reads 2 : 04, so whole
        // seconds are shown rounded down.
        Assert.Equal("2 : 04", game.TimeText.text);
        // Running the full 125 s reaches 0 : 00 and raises the fail image. The dialog follows only
        // 4 s later, and GameOver is still logged once despite the extra frames spent at zero.
        Run(125);
        Assert.Equal("0 : 00", game.TimeText.text);
        Assert.True(GameObject.Find("failImg").GetComponent<Image>().enabled);
        Run(4);
        Assert.True(game.GameFailDialog.activeSelf);
        Assert.Equal(1, Lines(console.ToString(), "GameOver"));
    }

    [Fact]
    public void FailColliderFailsOnceAndAgainAfterARestart()
    {
        // The 150 crash points let the failure's payout be checked: they end up as UserCash 150,
        // and crash drops to 0.
        PlayerPrefs.SetInt("crash", 150);
        GameplayScript game = Level();
        KeptMusic();
        ColliderForGameOver trap = Add<ColliderForGameOver>("Trap");
        Run(0.05f);
        Play();
        // The trap is touched twice, one second apart, yet only one GameOver line may appear.
        Touch(trap, Player);
        Run(1);
        Touch(trap, Player);
        Run(1);
        // Two seconds after the first touch, the camera has stopped following and the fail image
        // is up. plzwait follows at three seconds. At four come the dialog, the ad and a timeScale
        // of 0.01.
        Assert.False(GameObject.Find("Main Camera").GetComponent<EVP.VehicleCameraController>().enabled);
        Assert.True(GameObject.Find("failImg").GetComponent<Image>().enabled);
        Run(1);
        Assert.True(Active("plzwait"));
        Run(1);
        Assert.True(game.GameFailDialog.activeSelf);
        Assert.Contains("Ad shown", console.ToString());
        Assert.Equal(0.01f, Time.timeScale);
        Assert.Equal(150, PlayerPrefs.GetInt("UserCash"));
        Assert.Equal(0, PlayerPrefs.GetInt("crash"));
        Run(1);
        Assert.Equal(1, Lines(console.ToString(), "GameOver"));

        // Restart reloads Level1 at normal speed and the old Gameplay object is gone, so Level
        // must rebuild the scene for the second round.
        game.GameFailDialog.GetComponent<GameFailScript>().RestartButtonClicked();
        Assert.Equal(("Level1", 1f), (Application.loadedLevelName, Time.timeScale));
        Assert.False(Active("Gameplay"));
        game = Level();
        trap = Add<ColliderForGameOver>("Trap");
        Run(0.05f);
        Play();
        Touch(trap, Player);
        Run(4.1f);
        Assert.True(game.GameFailDialog.activeSelf);
        // BGG is cleared first, so reading true afterwards shows that going home set it. The kept
        // Music object does not survive the trip to MainMenu.
        BGScript.BGG = false;
        game.GameFailDialog.GetComponent<GameFailScript>().HomeButtonClicked();
        Assert.True(BGScript.BGG);
        Assert.Equal(("MainMenu", 1f), (Application.loadedLevelName, Time.timeScale));
        Assert.False(Active("Music"));
    }

    /// <summary>
    /// Builds a level in which a police car, left at its default position, escorts Bus on a spline
    /// mover, then starts play. The distance checks below move only the bus along z.
    /// </summary>
    static FailScript3 Escort()
    {
        GameplayScript game = Level();
        FailScript3 escort = Add<FailScript3>("Police");
        escort.gameObject.AddComponent<SWS.splineMove>();
        escort.Buses = new[] { Bus };
        escort.Handler = game;
        Run(0.05f);
        Play();
        // The first stop's DriveBusAgain starts the escort's watch.
        FailScript3.isdis = true;
        return escort;
    }

    [Fact]
    public void PoliceEscortWarnsByDistanceAndFailsWhenLeftOrHit()
    {
        FailScript3 escort = Escort();
        Text crashText = escort.Handler.CrashText;
        Image fill = escort.Handler.DisatanceImg.transform.GetChild(0).GetComponent<Image>();
        // At 30 units away the slider reads 30 of its 50 and the fill is green. At 35 the fill
        // turns red. At 40 the police stop, the warning shows and the game buttons hide.
        Bus.transform.position = new Vector3(0, 0, 30);
        Host.Frame(0.05f);
        Assert.Equal((30f, Color.green), (escort.Handler.DisatanceImg.value, fill.color));
        Bus.transform.position = new Vector3(0, 0, 35);
        Host.Frame(0.05f);
        Assert.Equal(Color.red, fill.color);
        Bus.transform.position = new Vector3(0, 0, 40);
        Host.Frame(0.05f);
        Assert.True(escort.GetComponent<SWS.splineMove>().stopped);
        Assert.Equal("You are far away from police car. Be careful next time.", crashText.text);
        Assert.False(escort.Handler.GameButtons[0].activeSelf);
        // Two seconds later the warning is cleared and the level has failed.
        Run(2);
        Assert.Equal("", crashText.text);
        Assert.True(GameObject.Find("failImg").GetComponent<Image>().enabled);

        // A fresh escort for the second case. Touching the police car at once makes the bus
        // kinematic and stops the police, and no exception may reach the console.
        escort = Escort();
        Touch(escort, Player);
        Assert.True(Bus.GetComponent<Rigidbody>().isKinematic);
        Assert.True(escort.GetComponent<SWS.splineMove>().stopped);
        Assert.Equal("You hit the police car. Be careful next time.", escort.Handler.CrashText.text);
        Run(2);
        Assert.True(GameObject.Find("failImg").GetComponent<Image>().enabled);
        Assert.DoesNotContain("Exception", console.ToString());
    }

    [Fact]
    public void LevelStartsAtTheChosenLevelWithTheObjectiveShown()
    {
        // CurrentLevel 2 selects index 1 throughout: Level1 on and Level0 off, only the first
        // parked bus of marker 1, the bus group moved to BusStart1's position, and 90 s from
        // LevelTime[1].
        GameplayScript game = Level(2);
        game.LevelBusPositions[1].transform.position = new Vector3(5, 0, 7);
        Run(0.05f);
        Assert.True(!Active("Level0") && Active("Level1") && Active("ParkingMarker1Bus0") && !Active("ParkingMarker1Bus1"));
        Assert.Equal(new Vector3(5, 0, 7), game.Buses.transform.position);
        Assert.Equal((90f, "Level 2"), (GameplayScript.currentTime, game.LevelText.text));
        Assert.True(Active("ObjectiveDialog") && GameObject.Find("ObjectiveAnim").GetComponent<Animator>().GetBool("Show"));
        Assert.DoesNotContain(game.GameButtons, b => b.activeSelf);

        // With SelectedMode 2 the clock starts at 600 s regardless of LevelTime. The key is still
        // set when Level runs again because PlayerPrefs outlast each call.
        PlayerPrefs.SetInt("SelectedMode", 2);
        Level();
        Run(0.05f);
        Assert.Equal(600f, GameplayScript.currentTime);
    }

    [Fact]
    public void ObjectiveOkShowsTheControlsAndButtonsThatControlsChooses()
    {
        // For each Controls value, the expected active steering objects and the indices of hidden
        // game buttons. For example, 1 shows the left and right buttons and hides only button 2,
        // while 3 shows no steering object and hides 0, 1 and 2.
        foreach ((int controls, string steering, string hidden) in new[] { (1, "LeftButton,RightButton", "2"), (2, "Steering", "0,1"), (3, "", "0,1,2") })
        {
            PlayerPrefs.SetInt("Controls", controls);
            GameplayScript game = Level();
            Run(0.05f);
            Play();
            Assert.Equal(steering, string.Join(",", new[] { "Steering", "LeftButton", "RightButton" }.Where(Active)));
            Assert.Equal(hidden, string.Join(",", Enumerable.Range(0, 15).Where(i => !game.GameButtons[i].activeSelf)));
            Assert.True(GameplayScript.isGameStarted);
            // The objective dialog stays up for a while after OK and is gone 1.5 s later.
            Run(1.5f);
            Assert.False(Active("ObjectiveDialog"));
        }
    }

    [Fact]
    public void PauseMenuStopsTimeAndResumesRestartsOrGoesHome()
    {
        GameplayScript game = Level();
        PauseMenuScript pause = Make<PauseMenuScript>("Pause");
        pause.pauseanim = new[] { Add<Animator>("PauseAnim").gameObject };
        KeptMusic();
        Run(0.05f);
        Play();
        // Pausing shows the dialog and an ad and hides the buttons at once. A second later time is
        // stopped at 0.
        pause.PauseButtonClicked();
        Assert.True(Active("PauseDialog") && !game.GameButtons[0].activeSelf);
        Assert.Contains("Ad shown", console.ToString());
        Run(1);
        Assert.Equal(0f, Time.timeScale);
        pause.ResumeButtonClicked();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(game.GameButtons[0].activeSelf);
        Run(0.5f);
        Assert.False(Active("PauseDialog"));
        // Resuming straight after pausing must leave time running a second later.
        pause.PauseButtonClicked();
        pause.ResumeButtonClicked();
        Run(1);
        Assert.Equal(1f, Time.timeScale);
        // Restart clears the crash points, 70 here, and reloads Level1. The test then adds
        // buttonclick again in the new scene before pressing Home.
        PlayerPrefs.SetInt("crash", 70);
        pause.RestartButtonClicked();
        Assert.Equal((0, "Level1"), (PlayerPrefs.GetInt("crash"), Application.loadedLevelName));
        Assert.False(Active("Gameplay"));
        Add<AudioSource>("buttonclick");
        pause.HomeButtonClicked();
        Assert.Equal(("MainMenu", false), (Application.loadedLevelName, Active("Music")));
    }

    [Fact]
    public void RewardedVideoResumesPlay()
    {
        GameplayScript game = Level();
        Run(0.05f);
        // Watching the video sets RsetScript.video for one frame only and starts play directly,
        // with the start and video panels hidden.
        game.VideoButtonClicked();
        Assert.True(RsetScript.video);
        Assert.True(!game.vide.activeSelf && !game.start.activeSelf && game.GameButtons[0].activeSelf && GameplayScript.isGameStarted);
        Host.Frame(0.05f);
        Assert.False(RsetScript.video);
    }

    [Fact]
    public void CompletingTheHighestLevelUnlocksTheNextOnly()
    {
        // totalLevels 3 means three levels are open. Finishing level 1 leaves it at 3 and moves
        // CurrentLevel to 2. Finishing level 3, the highest open level, raises it to 4.
        PlayerPrefs.SetInt("totalLevels", 3);
        foreach ((int level, int unlocked) in new[] { (1, 3), (3, 4) })
        {
            GameplayScript game = Level(level);
            Run(0.05f);
            game.ShowGameComplete();
            Assert.Equal((unlocked, level + 1), (PlayerPrefs.GetInt("totalLevels"), PlayerPrefs.GetInt("CurrentLevel")));
        }
    }
}
