/*
 * Checks the settings screen: the minimum, maximum and time sliders, their locks, the rate
 * prompts, and that values last through Restart on the same data folder. Buying through Game.Buy
 * unlocks the number sliders, and rating unlocks the time slider. After an unlock the tests open
 * Settings again before moving the sliders. Slider and label values come from the lines that show
 * prints.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    static (string, string, string) Sliders(Dictionary<string, string> screen) => (screen["MinSlider"], screen["MaxSlider"], screen["TDSlider"]);

    [Fact]
    public void SettingsAreStoredKeptAcrossARestartAndUsedByTheNextRound()
    {
        using var game = new Game().Home();
        game.Run("tap Settings");
        game.Buy();
        // The third Rate tap counts as rating, so the time slider unlocks along with the number
        // sliders that the purchase unlocked.
        game.Run("tap Rate", "tap Rate", "tap Rate");
        game.Run("tap Menu", "tap Settings", "slide MinSlider 5", "slide TDSlider 2");
        // A minimum of 5 raises the maximum to 15, and a time slider value of 2 means two minutes,
        // so timeLeft is 120 s.
        Assert.Equal((5, 15, 120f), (Plus.MinNumber, Plus.MaxNumber, LeftTimer.timeLeft));

        game.Restart();
        game.Home().Run("tap Settings");
        var screen = game.Screen();
        // After the restart the labels, the sliders and the stored prefs all still read 5, 15 and
        // 2 minutes.
        Assert.Equal("text \"Minimum Value : 5\"", screen["MinValue"]);
        Assert.Equal("text \"Maximum Value : 15\"", screen["MaxValue"]);
        Assert.Equal("text \"Time Duration : 2 min.\"", screen["TimeDuration"]);
        Assert.Equal(("slider 5", "slider 15", "slider 2"), Sliders(screen));
        Assert.Equal((5, 15, 120f), (PlayerPrefs.GetInt("MinValueKey", 0), PlayerPrefs.GetInt("MaxValueKey", 0), PlayerPrefs.GetFloat("TimeDurationKey", 0)));

        game.Run("tap Menu", "tap PlusUp", "wait 1");
        screen = game.Screen();
        // One second into a round the timer reads 1:59, so the round is two minutes long.
        Assert.Equal(("sprite 1", "sprite 5", "sprite 9"), (screen["Minutes2"], screen["Seconds1"], screen["Seconds2"]));
        // The round draws its first operand from the new range; 5 to 14 lies under the maximum of
        // 15.
        Assert.InRange(RoundTests.Question(screen).first, 5, 14);
    }

    [Fact]
    public void MaximumStaysTenAboveTheMinimum()
    {
        using var game = new Game().Home();
        game.Buy();
        game.Run("tap Settings", "slide MinSlider 20", "slide MaxSlider 25");
        // A maximum of 25 is below the minimum plus ten, so the maximum stays at 30. The time
        // slider stays locked because buying alone does not unlock it.
        Assert.Equal(("slider 20", "slider 30", "slider 1 locked"), Sliders(game.Screen()));
        game.Run("slide MaxSlider 45", "slide MinSlider 40");
        // Raising the minimum to 40 pushes the maximum up to 50.
        Assert.Equal(("slider 40", "slider 50", "slider 1 locked"), Sliders(game.Screen()));
    }

    [Fact]
    public void SlidersStayLockedUntilBoughtOrRated()
    {
        using var game = new Game().Home();
        game.Run("tap Settings", "slide MinSlider 5", "slide MaxSlider 30", "slide TDSlider 3");
        var screen = game.Screen();
        // Before any unlock the slides are ignored: the sliders keep 1, 11 and 1, and each is
        // marked locked.
        Assert.Equal(("slider 1 locked", "slider 11 locked", "slider 1 locked"), Sliders(screen));
        Assert.Equal("sprite upgrade, button", screen["UpgradeBtn"]);
        Assert.True(screen.ContainsKey("text"));

        Assert.DoesNotContain("open URL", game.Run("tap Rate", "tap Rate"));
        // Only the third Rate tap opens the store page and sets Rated.
        Assert.Contains("open URL market://details?id=com.ixtevik.SumKidsMath", game.Run("tap Rate"));
        Assert.Equal(15, PlayerPrefs.GetInt("Rated", 0));
        game.Run("tap Menu", "tap Settings", "slide MinSlider 5", "slide TDSlider 3");
        screen = game.Screen();
        Assert.False(screen.ContainsKey("RateLabel"));
        // Rating hides RateLabel and unlocks only the time slider; the number sliders stay locked.
        Assert.Equal(("slider 1 locked", "slider 11 locked", "slider 3"), Sliders(screen));

        game.Buy();
        game.Run("tap Menu", "tap Settings", "slide MinSlider 5");
        screen = game.Screen();
        // After the purchase the minimum moves, the maximum follows at 15 and the time keeps its
        // 3; the upgrade button and its text are gone.
        Assert.Equal(("slider 5", "slider 15", "slider 3"), Sliders(screen));
        Assert.False(screen.ContainsKey("UpgradeBtn") || screen.ContainsKey("text"));
    }

    [Fact]
    public void RatePromptComesEveryThirtySecondsUntilRated()
    {
        using var game = new Game().Home();
        // On the home screen the prompt is absent at 28.9 s and present at 29.1 s.
        game.Run("wait 28.9");
        Assert.False(game.Screen().ContainsKey("RateApp"));
        game.Run("wait 0.2");
        Assert.Equal("sprite rate us", game.Screen()["RateUs"]);
        // After the prompt is closed, the next one comes 30 s later: it is absent at 29.9 s and
        // present at 30.1 s.
        game.Run("tap CloseButton", "wait 29.9");
        Assert.False(game.Screen().ContainsKey("CloseButton"));
        game.Run("wait 0.2");
        Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.SumKidsMath", game.Run("tap RateApp"));
        Assert.Equal(12, PlayerPrefs.GetInt("RatedApp123", 0));
        // Once the app is rated, no prompt comes in the next 31 s, and none comes after a restart
        // either.
        game.Run("wait 31");
        Assert.False(game.Screen().ContainsKey("RateUs"));

        game.Restart();
        game.Home().Run("wait 31");
        Assert.False(game.Screen().ContainsKey("RateUs"));
    }
}
