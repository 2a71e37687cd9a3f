using System.IO;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void IntroOpensTheMenuOnceFirebaseIsReady()
    {
        Play("show\nframes 1");
        Assert.True(MainManager.Instance.firebaseReady);
        Assert.Equal("Menu", Engine.ActiveScene);
    }

    [Fact]
    public void MenuShowsStoresAndClearsTheNameAndStartsWithAGuestName()
    {
        var output = Play("frames 2\nshow\ntype NameField Ana");
        Assert.Contains("field \"\"", output);
        Assert.Contains("Placeholder at (0.0, 0.0, 0.0) text \"Guest\"", output);
        Assert.Contains("text \"BEST: 0%\"", output);
        Assert.Equal("Ana", MainPlayerController.PlayerName);

        MainPlayerController.BestFillPercent = 12.5f;
        UserPreferences.Save();
        output = Play("frames 2\nshow\nclick Clear");
        Assert.Contains("field \"Ana\"", output);
        Assert.Contains("text \"BEST: 12.5%\"", output);
        Assert.Equal("", MainPlayerController.PlayerName);

        Play("frames 2\nclick Start\nframes 1");
        Assert.Equal("Game", Engine.ActiveScene);
        Assert.Matches("^Guest[0-9]{4}$", MainPlayerController.PlayerName);
        Assert.Contains(MainPlayerController.PlayerName, File.ReadAllText(Path.Combine(Application.persistentDataPath, "user_preferences.json")));
    }

    [Fact]
    public void ThemesStepWithinBoundsAndColourTheMenuAndThePlayer()
    {
        Play("frames 2\nclick Right\nclick Right\nclick Right\npress LeftArrow\nframes 1\nclick Right\npress RightArrow\nframes 1");
        Assert.Equal(3, MainPlayerController.ThemeIndex);
        Assert.Null(GameObject.Find("Right"));
        var theme = ThemesManager.Instance.themes[3];
        Assert.Equal(theme.color, GameObject.Find("Model").GetComponent<MeshRenderer>().material.color);
        Assert.Equal(theme.uiColor, GameObject.Find("ThemeLabel").GetComponent<Image>().color);
        Assert.Equal(theme.name, GameObject.Find("ThemeName").GetComponent<TextMeshProUGUI>().text);

        Play("frames 2\nclick Start\nframes 2");
        Assert.Equal(theme.color, Car.Main.GetComponentInChildren<MeshRenderer>().material.color);
        Assert.Equal(theme.color, Island.Main.MainColor);

        Play("frames 2\nclick Left\nclick Left\nclick Left\npress LeftArrow\nframes 1");
        Assert.Equal(0, MainPlayerController.ThemeIndex);
        Assert.Null(GameObject.Find("Left"));
    }

    [Fact]
    public void PreferencesAreSavedOnFocusLossAndQuitAndDeleteAllClearsThem()
    {
        var file = Path.Combine(Application.persistentDataPath, "user_preferences.json");
        Play("frames 2\ntype NameField Ana\nquit");
        Assert.Contains("Ana", File.ReadAllText(file));
        MainPlayerController.PlayerName = "Bob";
        Engine.Broadcast("OnApplicationFocus", true);
        Assert.Contains("Ana", File.ReadAllText(file));
        Engine.Broadcast("OnApplicationFocus", false);
        Assert.Contains("field \"Bob\"", Play("frames 2\nshow"));

        UserPreferences.DeleteAll();
        Assert.False(File.Exists(file));
        Assert.Contains("field \"\"", Play("frames 2\nshow"));
    }
}
