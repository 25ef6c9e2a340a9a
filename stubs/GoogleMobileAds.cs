// Stand-in for the AdMob SDK (GoogleMobileAds.Api), an ad service: nothing is fetched. A load fills
// the ad unless a test switched the fill off; a shown ad is printed and raises its events in order.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>For tests: false makes every load fail.</summary>
        public static bool fill = true;

        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    /// <summary>What the interstitial and the reward video share: loading, and showing once per load.</summary>
    public abstract class FullScreenAd
    {
        protected string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public bool IsLoaded() => loaded;

        /// <summary>Releases the ad: it can no longer be shown.</summary>
        public void Destroy() => loaded = false;

        protected void Load()
        {
            loaded = MobileAds.fill;
            if (loaded)
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
        }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Console.WriteLine("ad shown " + adUnitId);
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Play();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void Play() { }
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd(AdRequest request) => Load();
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        public static RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load();
        }

        protected override void Play()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
        }
    }
}
