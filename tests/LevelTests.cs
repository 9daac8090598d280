using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : EngineTest
{
    static int Lines(string text, string line)
    {
        return text.Split('\n').Count(l => l.TrimEnd() == line);
    }

    [Fact]
    public void LevelClockCountsDownAndFailsTheLevelOnceAtZero()
    {
        PlayerPrefs.SetInt("CurrentLevel", 1);
        GameplayScript game = Level();
        Run(0.05f);
        Play();
        Host.Frame(0.05f);
        Assert.Equal("2 : 04", game.TimeText.text);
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
        PlayerPrefs.SetInt("CurrentLevel", 1);
        PlayerPrefs.SetInt("crash", 150);
        GameObject music = Obj("Music");
        music.tag = "Music";
        GameplayScript game = Level();
        ColliderForGameOver trap = Add<ColliderForGameOver>("Trap");
        Run(0.05f);
        Play();
        Touch(trap, Player);
        Run(1);
        Touch(trap, Player);
        Run(1);
        Assert.False(GameObject.Find("Main Camera").GetComponent<EVP.VehicleCameraController>().enabled);
        Assert.True(GameObject.Find("failImg").GetComponent<Image>().enabled);
        Run(1);
        Assert.True(Active("PleaseWait"));
        Run(1);
        Assert.True(game.GameFailDialog.activeSelf);
        Assert.Contains("Ad shown", console.ToString());
        Assert.Equal(0.01f, Time.timeScale);
        Assert.Equal(150, PlayerPrefs.GetInt("UserCash"));
        Assert.Equal(0, PlayerPrefs.GetInt("crash"));
        Run(1);
        Assert.Equal(1, Lines(console.ToString(), "GameOver"));

        game.GameFailDialog.GetComponent<GameFailScript>().RestartButtonClicked();
        Assert.Equal(("Level1", 1f), (Application.loadedLevelName, Time.timeScale));
        Assert.False(Active("Gameplay"));
        game = Level();
        trap = Add<ColliderForGameOver>("Trap");
        Run(0.05f);
        Play();
        Touch(trap, Player);
        Run(4);
        Assert.True(game.GameFailDialog.activeSelf);

        game.GameFailDialog.GetComponent<GameFailScript>().HomeButtonClicked();
        Assert.True(BGScript.BGG);
        Assert.Equal(("MainMenu", 1f), (Application.loadedLevelName, Time.timeScale));
        Assert.False(Active("Music"));
    }

    static FailScript3 Escort()
    {
        PlayerPrefs.SetInt("CurrentLevel", 1);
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
        Run(2);
        Assert.Equal("", crashText.text);
        Assert.True(GameObject.Find("failImg").GetComponent<Image>().enabled);

        escort = Escort();
        Touch(escort, Player);
        Assert.True(Bus.GetComponent<Rigidbody>().isKinematic);
        Assert.True(escort.GetComponent<SWS.splineMove>().stopped);
        Assert.Equal("You hit the police car. Be careful next time.", escort.Handler.CrashText.text);
        Run(2);
        Assert.True(GameObject.Find("failImg").GetComponent<Image>().enabled);
        Assert.DoesNotContain("Exception", console.ToString());
    }
}
