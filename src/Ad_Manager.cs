using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class Ad_Manager: MonoBehaviour
{

    /// <summary>
    /// The ad objects and flags are static and shared across instances. _instance points at
    /// whichever instance ran Awake last.
    /// </summary>
    private static InterstitialAd interstitial;
    public static  Ad_Manager _instance;

    static RewardBasedVideoAd rewardBasedVideo;
    static bool is_InterstialLoaded = false;
    static bool is_RewardLoaded = false;
    static bool is_FallingBack = false;
    // Use this for initialization

    void Awake()
    {
        _instance = this;
    }

    public void Start()
    {
        // The SDK must be initialized first. That call also sets rewardBasedVideo, which
        // ShowRewardVideo reads.
        Initialize_AdSystem();
        requestIntertialAndRewardVideo();
    }

    #region AdInitialization

    public void Initialize_AdSystem()
    {
        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize("ca-app-pub-0000000000000000~0000000000");
        // Get singleton reward based video ad reference.
        rewardBasedVideo = RewardBasedVideoAd.Instance;        
    }

    #endregion

    public void requestIntertialAndRewardVideo()
    {
        // Only the interstitial is requested here. The reward video handlers are attached only by
        // RequestRewardBasedVideo.
        RequestInterstitial();
    }

    #region Google Interstial Ads
    /// <summary>
    /// Builds a new interstitial on every call, after destroying the one before. The handlers are
    /// attached before loading so that the loaded and failed events reach them.
    /// </summary>
    public void RequestInterstitial()
    {
        if (interstitial != null)
            interstitial.Destroy();
        interstitial = new InterstitialAd("ca-app-pub-0000000000000000/0000000000");

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleOnAdLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleOnAdOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleOnAdClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;

        LoadInterstialAd();
    }

    static AdRequest createAdRequest()
    {
        Debug.Log("Admob request!!");
        return new AdRequest.Builder().Build();
    }

    public void LoadInterstialAd()
    {
        // When the interstitial is null, RequestInterstitial creates it and calls back here, so
        // the recursion goes one level deep. An interstitial that is already loaded is not
        // requested again.
        if (interstitial == null)
        {
            RequestInterstitial();
            return;
        }
        else if (interstitial != null && !interstitial.IsLoaded())
        {
            interstitial.LoadAd(createAdRequest());
        }
    }

    public void Show_Interstial()
    {
        Debug.Log("yes");
        // Ads are skipped only when ShowAddsFalse equals 11. A missing key reads as 0, so ads
        // show. interstitial must already exist, which the request made in Start provides.
        if (PlayerPrefs.GetInt("ShowAddsFalse", 0) != 11)
        {
            if (interstitial.IsLoaded())
            {

                interstitial.Show();
            }
            else if (!is_FallingBack)
            {
                // While the AdMob interstitial reloads, the Unity Ads fallback with argument 0 is
                // tried instead. When that one is not ready either, it falls back here, and the
                // chain stops.
                is_FallingBack = true;
                StartCoroutine(Unity_Ad_Manager._instance.ShowAdWhenReady(0));
                is_FallingBack = false;
                print("Interstitial is not ready yet");
                LoadInterstialAd();

            }
        }
    }

    #region Interstial Callbacks from Google
    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        is_InterstialLoaded = true;
        MonoBehaviour.print("HandleAdLoaded event received");
        

    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        is_InterstialLoaded = false;
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
        
    }

    public void HandleOnAdOpened(object sender, System.EventArgs args)
    {
       
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        // An AdMob interstitial is single-use. Each close creates and loads a new one so the next
        // Show_Interstial has something to show.
        RequestInterstitial();
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleOnAdLeavingApplication(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeavingApplication event received");
    }

    #endregion

    #endregion

    #region Google Video Ads
    /// <summary>
    /// Handlers are added with += on the shared singleton, so each call adds one more copy of every
    /// subscription. A close only loads the next video.
    /// </summary>
    public void RequestRewardBasedVideo()
    {
        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        loadRewardAd();

    }

    public void loadRewardAd()
    {
        rewardBasedVideo.LoadAd(createAdRequest(), "ca-app-pub-0000000000000000/0000000000");
    }


    public void ShowRewardVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            Debug.Log("Reward video is not loaded!");
            // While the AdMob video is not loaded, the Unity Ads fallback with argument 1 is
            // tried.
            StartCoroutine(Unity_Ad_Manager._instance.ShowAdWhenReady(1));
            loadRewardAd();
        }
    }

    //Reward Video Callbacks
    #region Reward Video Call backs
    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
        is_RewardLoaded = true;
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoFailedToLoad event received with message: "
                             + args.Message);
        is_RewardLoaded = false;
    }

    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {

        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        loadRewardAd();
        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // The reward is only logged; no game state changes here.
        MonoBehaviour.print(
            "HandleRewardBasedVideoRewarded event received for "
                        + args.Amount.ToString() + " " + args.Type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }
    #endregion

    #endregion

}
