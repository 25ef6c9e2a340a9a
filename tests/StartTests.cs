/*
 * Drives a Game test harness with scripted commands such as "wait", "tap", "key" and "press", then
 * checks the reported scene, the static operator on Plus and the quit flag. Each test disposes its
 * game through a using declaration.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashShowsItsPartsOneASecondThenOpensHome()
    {
        using var game = new Game();
        Assert.Equal("Splash", game.Screen()["scene"]);
        string[] parts = { "bgImage", "logo", "pencile", "text" };
        // Each pass checks that one more part appears during a 1.05 s wait, so the loop ends 4.2 s
        // after start.
        for (int second = 0; second < 4; second++)
        {
            var screen = game.Screen();
            Assert.False(screen.ContainsKey(parts[second]));
            game.Run("wait 1.05");
            Assert.True(game.Screen().ContainsKey(parts[second]));
        }
        // 4.2 s plus 7.7 s makes 11.9 s, when Splash is still showing. The next 0.3 s brings it to
        // 12.2 s, so home opens between those two times.
        game.Run("wait 7.7");
        Assert.Equal("Splash", game.Screen()["scene"]);
        game.Run("wait 0.3");
        Assert.Equal("HomeDlg", game.Screen()["scene"]);
    }

    [Fact]
    public void HomeMenuButtonsOpenTheirScenes()
    {
        using var game = new Game().Home();
        // All four operator buttons open the same PlusDlg scene. Only Plus.strOperator tells them
        // apart.
        foreach (var (button, sign) in new[] { ("PlusUp", "+"), ("MinusUp", "-"), ("MulUp", "*"), ("DivUp", "/") })
        {
            game.Run("tap " + button);
            Assert.Equal("PlusDlg", game.Screen()["scene"]);
            Assert.Equal(sign, Plus.strOperator);
            game.Run("tap Menu");
            Assert.Equal("HomeDlg", game.Screen()["scene"]);
        }
        game.Run("tap Settings");
        Assert.Equal("Settings", game.Screen()["scene"]);
        game.Run("tap Menu");
        Assert.Equal("HomeDlg", game.Screen()["scene"]);
        // Run returns the harness output as text, so an opened link shows up as an "open URL"
        // line.
        Assert.Contains("open URL http://play.google.com/store/apps/dev?id=0000000000000000000", game.Run("tap MoreGames"));
        Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.SumKidsMath", game.Run("tap RateButton"));
    }

    [Fact]
    public void EditorMouseClicksReachTheSameButtons()
    {
        using var game = new Game();
        // The platform is set before Home() so the tap goes through the editor mouse path.
        Application.platform = RuntimePlatform.WindowsEditor;
        game.Home().Run("tap MulUp");
        Assert.Equal("PlusDlg", game.Screen()["scene"]);
        Assert.Equal("*", Plus.strOperator);
    }

    [Fact]
    public void MenuButtonNumbersDoWhatTheirButtonsDo()
    {
        using var game = new Game().Home();
        string[] operators = { "+", "-", "*", "/" };
        for (int n = 0; n < 4; n++)
        {
            // Indices 0 to 3 match the operator order. Index 5 returns home, 4 opens Settings, 6
            // leaves Settings showing, and 7 returns home.
            game.Run("press MainMenu.OnButtonClick " + n);
            Assert.Equal("PlusDlg", game.Screen()["scene"]);
            Assert.Equal(operators[n], Plus.strOperator);
            game.Run("press MainMenu.OnButtonClick 5");
            Assert.Equal("HomeDlg", game.Screen()["scene"]);
        }
        game.Run("press MainMenu.OnButtonClick 4");
        Assert.Equal("Settings", game.Screen()["scene"]);
        game.Run("press MainMenu.OnButtonClick 6");
        Assert.Equal("Settings", game.Screen()["scene"]);
        game.Run("press MainMenu.OnButtonClick 7");
        Assert.Equal("HomeDlg", game.Screen()["scene"]);
    }

    [Fact]
    public void FirstEscapeArmsTheSecondQuits()
    {
        using var game = new Game().Home();
        // One Escape followed by a one-second wait does not quit.
        game.Run("key Escape", "wait 1");
        Assert.False(Application.hasQuit);
        // A second Escape quits even after PlusDlg has opened in between.
        game.Run("tap PlusUp", "key Escape");
        Assert.True(Application.hasQuit);
    }
}
