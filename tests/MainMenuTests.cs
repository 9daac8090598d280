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
