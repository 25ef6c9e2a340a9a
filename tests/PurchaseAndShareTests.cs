/*
 * Drives the in-app purchase manager against the stub store, which declines every purchase, and
 * also the Facebook and Android share paths. The tests press handlers and then read the printed
 * lines, the prefs and the data folder. A purchase completes only through Game.Buy, which calls
 * ProcessPurchase the way the store would. The tests check that no other handler can grant the
 * purchase, and that a purchase removes the upgrade button and unlocks the sliders. The share
 * tests compare the intents and the store links built for Android and for iPhone.
 */
using System.IO;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class PurchaseAndShareTests
{
    /// <summary>
    /// This is the product that BuyConsumable, isAlreadyPurchase and the failure lines all name.
    /// </summary>
    const string product = "sum_kids_math_sku_your";

    [Fact]
    public void StoreDeclinesEveryPurchaseUntilOneCompletes()
    {
        using var game = new Game();
        // The stub store reports initialization inside the call, so the manager's success line
        // appears during the start-up wait.
        Assert.Contains("OnInitialized: PASS", game.Run("wait 13"));
        var output = game.Run("press IAP_Manager.BuyConsumable");
        Assert.Contains($"Purchasing product asychronously: '{product}'", output);
        Assert.Contains($"OnPurchaseFailed: FAIL. Product: '{product}', PurchaseFailureReason: PaymentDeclined", output);
        output = game.Run("press IAP_Manager.BuyNonConsumable", "press IAP_Manager.BuySubscription",
            "press IAP_Manager.isAlreadyPurchase " + product, "press IAP_Manager.RestorePurchases");
        // Split(...).Length - 1 counts the message, so the non-consumable buy and the subscription
        // buy must each fail with it. isAlreadyPurchase reports false because the stub's products
        // carry no receipt. Restore is refused because the platform reads Android.
        Assert.Equal(2, output.Split("BuyProductID: FAIL. Not purchasing product, either is not found").Length - 1);
        Assert.Contains(product + " is purchased : False", output);
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", output);
        output = game.Run("press IAP_Manager.SaveToprefs", "press IAP_Manager.ProcessPurchase", "press MainMenu.OnButtonClick 7");
        // Pressing SaveToprefs or ProcessPurchase directly as handlers is refused both times, so
        // the upgrade button stays and the Purchsed pref stays unset.
        Assert.Equal(2, output.Split("refused: only the store completes a purchase").Length - 1);
        Assert.True(game.Screen().ContainsKey("UpgradeBtn"));
        Assert.Equal(0, PlayerPrefs.GetInt("Purchsed", 0));

        game.Buy();
        // The completed purchase reaches prefs.txt at once, with no restart in between.
        Assert.Contains("Purchsed\t11", File.ReadAllText(Path.Combine(game.DataFolder, "prefs.txt")));
        game.Run("press MainMenu.OnButtonClick 7");
        // After the purchase the upgrade button leaves the screen, ads are turned off, and the
        // maximum slider can be moved.
        Assert.False(game.Screen().ContainsKey("UpgradeBtn"));
        Assert.Equal(11, PlayerPrefs.GetInt("ShowAddsFalse", 0));
        game.Run("tap Settings", "slide MaxSlider 30");
        Assert.Equal("slider 30", game.Screen()["MaxSlider"]);
    }

    [Fact]
    public void FacebookSignsInThenSharesTheStoreLink()
    {
        using var game = new Game().Home();
        // One press initializes the SDK, logs in asking for public_profile, shares the Android
        // store link and stores a pref that is already in prefs.txt.
        var output = game.Run("press FB_Manager.loginTOFb");
        Assert.True(FB.IsInitialized && FB.IsLoggedIn);
        Assert.Contains("public_profile", output);
        Assert.Contains("share https://play.google.com/store/apps/details?id=com.example.mathgame&hl=en", output);
        Assert.Contains("ProPurchaseFVSL\tSomSuccessPri", File.ReadAllText(Path.Combine(game.DataFolder, "prefs.txt")));

        // On iPhone the share uses the App Store link, and the SDK, already initialized, is not
        // initialized again.
        Application.platform = RuntimePlatform.IPhonePlayer;
        output = game.Run("press FB_Manager.shareonFB");
        Assert.DoesNotContain("initialize called!", output);
        Assert.Contains("share https://itunes.apple.com/app/com.example.numbersgame/id0000000000", output);

        FB.IsLoggedIn = false; // signed out, the SDK still initialized
        output = game.Run("press FB_Manager.shareonFB");
        // Sharing while signed out logs in first and then shares.
        Assert.True(FB.IsLoggedIn);
        Assert.Contains("share https://itunes.apple.com/app/com.example.numbersgame/id0000000000", output);
    }

    /// <summary>The image goes as a content URI of the app's FileProvider, with the right to read it.</summary>
    static readonly string stream = $"android.intent.extra.STREAM: content://{Application.identifier}.fileprovider/files/MyImage.png";

    /// <summary>
    /// Every share intent carries the same subject and text; only the type and the link at the end
    /// change between callers.
    /// </summary>
    static void AssertSent(string output, string type, string link)
    {
        Assert.Contains("startActivity android.intent.action.SEND " + type, output);
        Assert.Contains("android.intent.extra.SUBJECT: Kids Math Free Grade Games", output);
        Assert.Contains("android.intent.extra.TEXT: My kids play this game and learn lots about Maths. Get it on the Playstore as " + link, output);
    }

    [Fact]
    public void HomeShareSendsTheImageWithTheText()
    {
        using var game = new Game().Home();
        var output = game.Run("tap ShareIcon");
        var image = Path.Combine(game.DataFolder, "MyImage.png");
        // Tapping ShareIcon writes MyImage.png into the data folder; its first four bytes must be
        // the PNG signature.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(image)[..4]);
        AssertSent(output, "image/* flg=0x1", "https://play.google.com/store/apps/details?id=com.SumKidsMath.");
        Assert.Contains(stream, output);
        // The image goes only as a content URI, never as a file path.
        Assert.DoesNotContain("file://", output);
    }

    [Fact]
    public void ShareAppSendsTextOrImage()
    {
        using var game = new Game().Home();
        // loadStaticValues runs before either share; the plain-text share attaches no image.
        var output = game.Run("press ShareApp.loadStaticValues", "press ShareApp.shareText");
        // ShareApp sends a different link than the home screen's share.
        AssertSent(output, "text/plain", "https://play.google.com/store/apps/details?id=com.example.numbergame.");
        Assert.DoesNotContain("STREAM", output);
        output = game.Run("press ShareApp.shareImageWithText");
        AssertSent(output, "image/* flg=0x1", "https://play.google.com/store/apps/details?id=com.example.numbergame.");
        Assert.Contains(stream, output);
        Assert.DoesNotContain("file://", output);
    }
}
