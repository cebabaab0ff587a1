/*
 * These tests drive the cover scene through the engine host and check start-up behaviour. A mode
 * button should pass through the loading scene into the game with the mode singleton set. The help
 * panel should appear on a second start once player prefs persist in a file. The guide-reset
 * button should ask in a dialog before it clears the first-entry flags and loads the game.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : TestBase
{
    [Fact]
    public void ModeButtonLoadsIngameThroughLoading()
    {
        SceneManager.LoadScene("Cover");
        // The scene load takes effect on the next step, so the cover's objects can only be found
        // after it.
        EngineHost.Step();
        Assert.True(EngineHost.Click(Find("Canvas/LevelButton")));
        EngineHost.Step();
        // One step only reaches Loading, and Run(2) then gives the loading scene time to hand over
        // to ingame.
        Assert.Equal("Loading", EngineHost.ActiveScene);
        // Level mode and free mode are expected to be mutually exclusive after this button.
        Assert.True(ModeInfo.GetSington().IsInLevelMode);
        Assert.False(ModeInfo.GetSington().IsInFreeMode);
        EngineHost.Run(2);
        Assert.Equal("ingame", EngineHost.ActiveScene);
        Assert.NotNull(Find("Canvas/HUD/Time"));
    }

    [Fact]
    public void ASecondStartFromTheSavedFileShowsTheCoversHelp()
    {
        // A GUID in the name gives each run its own prefs file.
        string file = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid() + ".txt");
        // PlayerPrefs are backed by this file, so whatever the career run writes survives the
        // Reset below.
        EngineHost.KeepPlayerPrefs(file);
        SceneManager.LoadScene("Cover");
        EngineHost.Step();
        // With fresh prefs the help panel starts hidden.
        Assert.False(Find("Canvas/Help").activeSelf);
        EngineHost.Click(Find("Canvas/CareerButton"));
        EngineHost.Run(3);

        // Reset clears scene registrations as well, so they are registered again, and keeping the
        // same file reloads the saved prefs as a relaunch would.
        EngineHost.Reset();
        Scenes.RegisterAll();
        EngineHost.KeepPlayerPrefs(file);
        SceneManager.LoadScene("Cover");
        EngineHost.Step();
        Assert.True(Find("Canvas/Help").activeSelf);
        File.Delete(file);
    }

    [Fact]
    public void GuideResetAsksThenClearsTheFirstEntryFlags()
    {
        // Both first-entry flags set to 1 give the state in which the cover shows its help.
        PlayerPrefs.SetInt("FirstEnterInGame", 1);
        PlayerPrefs.SetInt("isFirstEnterGame", 1);
        SceneManager.LoadScene("Cover");
        EngineHost.Step();
        Assert.True(Find("Canvas/Help").activeSelf);

        EngineHost.Click(Find("Canvas/GuideReset"));
        EngineHost.Step();
        Assert.Equal("Do you want to play guide level?", Find<UnityEngine.UI.Text>("Canvas/Dialog(Clone)/Info").text);
        // Choosing No only closes the dialog and leaves the flags untouched.
        EngineHost.Click(Find("Canvas/Dialog(Clone)/No"));
        EngineHost.Step();
        Assert.Null(Find("Canvas/Dialog(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstEnterInGame"));

        EngineHost.Click(Find("Canvas/GuideReset"));
        EngineHost.Step();
        EngineHost.Click(Find("Canvas/Dialog(Clone)/Yes"));
        // The flags are already cleared when Yes is handled, before any step, and the load into
        // the game follows.
        Assert.Equal(0, PlayerPrefs.GetInt("FirstEnterInGame"));
        Assert.Equal(0, PlayerPrefs.GetInt("isFirstEnterGame"));
        EngineHost.Run(2);
        Assert.Equal("ingame", EngineHost.ActiveScene);
    }
}
