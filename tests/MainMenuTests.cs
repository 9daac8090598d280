using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MainMenuTests : EngineTest
{
    [Fact]
    public void MenuStartShowsTheRateDialogOnTheThirdLaunchAndRestoresSettings()
    {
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
        Menu();
        Assert.False(Active("RateUsDialog"));
        Menu();
        Assert.True(Active("RateUsDialog"));
        Assert.False(Active("MainMenuButtons"));
        Assert.Equal(4, PlayerPrefs.GetInt("ShowRateDialog"));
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
        foreach (string expected in new[] { "img2", "img3", "img4", "img1" })
        {
            Run(6);
            Assert.Equal(expected, Shown());
        }
    }
}
