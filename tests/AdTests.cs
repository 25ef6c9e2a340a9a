/*
 * Checks when ads appear around navigation and rounds by reading the host's printed output: AdMob
 * interstitials and rewarded videos, with Unity Ads as the fallback when AdMob has none. The stub
 * switches MobileAds.fill and Advertisement.placementsReady make a network run out of ads partway
 * through a test. Each test starts its own Game in a new data folder, mostly at the home screen. A
 * purchase through Game.Buy turns every ad off.
 */
using System.Linq;
using System.Globalization;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class AdTests
{
    const string admobAd = "ad shown ca-app-pub-0000000000000000/0000000000";

    /// <summary>
    /// Regex.Escape makes the dots, slashes and spaces in the line match literally, so this counts
    /// non-overlapping occurrences; an output that holds the AdMob line twice gives 2.
    /// </summary>
    static int Count(string output, string line) => Regex.Matches(output, Regex.Escape(line)).Count;

    /// <summary>A round runs out; the game-over screen sets "go". Returns what going home printed.</summary>
    static string RoundThenHome(Game game) =>
        game.Run("tap PlusUp", "wait 61", "press MainMenu.OnButtonClick 5");

    [Fact]
    public void AfterARoundTheNextHomeScreenShowsOneInterstitial()
    {
        using var game = new Game().Home();
        var output = RoundThenHome(game);
        // Exactly one interstitial is shown for the round and the return home. Afterwards go is 0;
        // it is read with default 1, so a missing key fails as well. A load event must follow the
        // shown ad, because it is searched only in the text after it.
        Assert.Equal(1, Count(output, admobAd));
        Assert.Equal(0, PlayerPrefs.GetInt("go", 1));
        Assert.Contains("HandleAdLoaded event received", output[output.IndexOf(admobAd)..]);
        // With the flag cleared, the next button press prints no interstitial.
        Assert.DoesNotContain(admobAd, game.Run("press MainMenu.OnButtonClick 7"));
    }

    [Fact]
    public void WithNoInterstitialLoadedUnityAdsShowsItsVideo()
    {
        using var game = new Game().Home();
        // This stub switch makes AdMob report no fill, so the interstitial falls back to a Unity
        // Ads video, shown exactly once.
        MobileAds.fill = false;
        var output = RoundThenHome(game);
        Assert.DoesNotContain(admobAd, output);
        Assert.Contains("HandleFailedToReceiveAd event received with message: No fill", output);
        Assert.Equal(1, Count(output, "Unity ad shown video"));

        Advertisement.placementsReady = false; // neither network has an ad: none shows, the way goes on
        Assert.DoesNotContain("ad shown", game.Run("tap Settings"));
        Assert.Equal("Settings", game.Screen()["scene"]);
    }

    [Fact]
    public void TheWayToSettingsShowsAnInterstitial()
    {
        using var game = new Game().Home();
        // Each of the three steps prints its own interstitial: Settings from home, Menu back out,
        // and button 4, which ends on the Settings scene.
        Assert.Contains(admobAd, game.Run("tap Settings"));
        Assert.Contains(admobAd, game.Run("tap Menu"));
        Assert.Contains(admobAd, game.Run("press MainMenu.OnButtonClick 4"));
        Assert.Equal("Settings", game.Screen()["scene"]);
    }

    [Fact]
    public void RewardVideoShowsAndRewardsOrFallsBackToUnityAds()
    {
        using var game = new Game().Home();
        // No AdMob rewarded video is loaded yet, so the first request falls back to Unity's
        // rewarded video; the second request finds the AdMob one.
        var output = game.Run("press Ad_Manager.ShowRewardVideo");
        Assert.Contains("Unity ad shown rewardedVideo", output);
        Assert.Contains(admobAd, game.Run("press Ad_Manager.ShowRewardVideo"));
        Advertisement.placementsReady = false;
        // Unity Ads is empty and the AdMob video was shown by the press before, so a third request
        // shows nothing.
        Assert.DoesNotContain("ad shown", game.Run("press Ad_Manager.ShowRewardVideo"));

        // After an explicit request, the AdMob video shows once and pays its single reward, and
        // Unity Ads is not touched.
        output = game.Run("press Ad_Manager.RequestRewardBasedVideo", "press Ad_Manager.ShowRewardVideo");
        Assert.Equal(1, Count(output, admobAd));
        Assert.Contains("HandleRewardBasedVideoRewarded event received for 1 reward", output);
        Assert.DoesNotContain("Unity ad", output);
        // A later show is rewarded once and followed by exactly one new load, so one show does not
        // pay out twice.
        output = game.Run("press Ad_Manager.ShowRewardVideo");
        Assert.Equal(1, Count(output, "HandleRewardBasedVideoRewarded"));
        Assert.Equal(1, Count(output, "HandleRewardBasedVideoLoaded"));
    }

    [Fact]
    public void NoAdsForABuyer()
    {
        using var game = new Game().Home();
        game.Buy();
        game.Run("tap Settings");
        Assert.Equal(11, PlayerPrefs.GetInt("ShowAddsFalse", 0));
        // "ad shown" matches both the AdMob line and the Unity Ads lines, so none of these routes,
        // nor the end of a round, may show an ad from either network.
        var output = game.Run("tap Menu", "tap Settings", "press MainMenu.OnButtonClick 5") + RoundThenHome(game);
        Assert.DoesNotContain("ad shown", output);
    }

    [Fact]
    public void OperatorButtonsGrowOverOneSecond()
    {
        // Home is skipped here: the clock stops at 12.5 s, half a second before the time Home
        // waits for, while the operator buttons are still growing.
        using var game = new Game();
        game.Run("wait 12.5");
        // The text after ", scale " holds the x and y factors, separated by a space;
        // InvariantCulture reads the decimal point the same way on any machine.
        var scale = game.Screen()["PlusUp"].Split(", scale ")[1].Split(' ');
        // The range 0.3 to 0.7 brackets the halfway value of a one-second growth without pinning
        // the exact frame.
        Assert.InRange(float.Parse(scale[0], CultureInfo.InvariantCulture), 0.3f, 0.7f);
        Assert.Equal(scale[0], scale[1]);
        game.Run("wait 0.6");
        // Once the button has grown, its line carries no scale.
        Assert.Equal("sprite +, button", game.Screen()["PlusUp"]);
    }

    [Fact]
    public void ParentPuzzleClosesOnlyOnTheRightAnswer()
    {
        using var game = new Game().Home();
        game.Run("press puzzleManager.generateQuestion");
        var screen = game.Screen();
        // Each question label reads "sprite N", and [7..] drops the seven characters of "sprite ".
        // Sum reads the captured screen, so after screen is refreshed below it reads the new
        // labels.
        int Sum() => int.Parse(screen["Question1"][7..]) + int.Parse(screen["Question2"][7..]);
        Assert.Equal("sprite " + Sum(), screen[Sum().ToString()]);
        // The wrong answer is the first number from 1 to 10 that is shown as a choice but is not
        // the sum.
        var wrong = Enumerable.Range(1, 10).First(n => n != Sum() && screen.ContainsKey(n.ToString()));
        Assert.Contains("Answer wrong!", game.Run("press puzzleManager.checkAnswer " + wrong));
        screen = game.Screen();
        // A wrong answer leaves the puzzle and its right choice in place.
        Assert.Equal("sprite " + Sum(), screen[Sum().ToString()]);
        Assert.Contains("Answer correct!", game.Run("press puzzleManager.checkAnswer " + Sum(), "wait 1"));
        Assert.False(game.Screen().ContainsKey("Question1"));
        // After the right answer and one second, the question is gone from what show prints.
        // puzzleScreen is still in the scene list, shrunk to zero width.
        Assert.Equal(0, SceneManager.objects.First(o => o.name == "puzzleScreen").transform.localScale.x);
    }
}
