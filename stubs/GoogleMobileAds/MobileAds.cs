// Stand-in for the GoogleMobileAds plug-in (the ad service is not rebuilt): it serves blank ads.
// A load completes once the SDK is initialized (before that a video's load fails); a banner is
// shown or hidden; an interstitial or a video is shown and closed at once, and a shown video pays
// the reward that the host set on its ad unit (MobileAds.Rewards). The host reads what was shown.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>The app id the SDK was started with; null before.</summary>
        public static string AppId { get; private set; }
        public static bool BannerShown { get; internal set; }
        public static int InterstitialsShown { get; internal set; }
        public static int VideosShown { get; internal set; }
        /// <summary>The reward of each rewarded video ad unit, set by the host.</summary>
        public static readonly Dictionary<string, Reward> Rewards = new Dictionary<string, Reward>();

        /// <summary>Starts the SDK afresh, as at an app's start.</summary>
        public static void Initialize(string appId)
        {
            AppId = appId;
            BannerShown = false;
            InterstitialsShown = VideosShown = 0;
            RewardBasedVideoAd.Instance = new RewardBasedVideoAd();
        }
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        readonly List<string> testDevices = new List<string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder AddTestDevice(string deviceId)
            {
                request.testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build() { return request; }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) { }
        public void Show() { MobileAds.BannerShown = true; }
        public void Hide() { MobileAds.BannerShown = false; }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request) { loaded = MobileAds.AppId != null; }
        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            MobileAds.InterstitialsShown++;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RewardBasedVideoAd
    {
        string adUnitId;

        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (MobileAds.AppId == null)
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "The SDK is not initialized" });
            else
                this.adUnitId = adUnitId;
        }

        public bool IsLoaded() { return adUnitId != null; }

        public void Show()
        {
            if (adUnitId == null)
                return;
            MobileAds.VideosShown++;
            if (MobileAds.Rewards.TryGetValue(adUnitId, out Reward reward))
                OnAdRewarded?.Invoke(this, reward);
            adUnitId = null;
        }
    }
}
