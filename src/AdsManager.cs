/*
 * Keeps one component, kept across scene loads, that loads and shows a banner, interstitials and
 * rewarded videos through the GoogleMobileAds API. The instance property finds that component or
 * creates it. _Initialize must run first: it stores the unit ids, starts the SDK and loads one ad
 * of each kind. Until it runs, isInitialized keeps every show and request away from the still-null
 * ad objects. A rewarded video pays through HandleRewarded, which passes the amount to
 * BM_GameManager and then runs the callback that ShowRewardAd saved.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Wraps the ads plug-in: a banner, an interstitial and a rewarded video. Every call does nothing
/// until _Initialize has the ids.
/// </summary>
public class AdsManager : MonoBehaviour
{
    static AdsManager _instance = null;

    private bool isInitialized = false;
    private bool testDevice;
    private string unitIdBanner;
    private string unitIdInterstitial;
    private string unitIdRewardVideo;

    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardVideo;
    private Action rewardCallBack;

    public static AdsManager instance
    {
        get
        {
            // Unity's bool conversion is false for a destroyed component as well as for null, so a
            // destroyed instance is looked up or made again.
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(AdsManager)) as AdsManager;

                if (!_instance)
                {
                    var container = new GameObject();
                    container.name = "AdsManager";
                    _instance = container.AddComponent(typeof(AdsManager)) as AdsManager;
                }
            }
            return _instance;
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    public void _Initialize(bool _testDevice, string appId, string _banner, string _interstitial, string _reward)
    {
        testDevice = _testDevice;
        unitIdBanner = _banner;
        unitIdInterstitial = _interstitial;
        unitIdRewardVideo = _reward;

        MobileAds.Initialize(appId);
        // The flag is set before the requests below because RequestRewardVideo checks it; set
        // later, the first video would never be requested.
        isInitialized = true;

        // The banner is loaded here, but it only appears when ShowBanner is called.
        bannerView = new BannerView(unitIdBanner, AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(CreateRequest());

        RequestInterstitial();

        rewardVideo = RewardBasedVideoAd.Instance;
        // The handlers go on the SDK's shared video object, which MobileAds.Initialize replaces,
        // so they are added after the SDK starts.
        rewardVideo.OnAdRewarded += HandleRewarded;
        rewardVideo.OnAdFailedToLoad += HandleFailedToLoad;
        RequestRewardVideo();
    }

    AdRequest CreateRequest()
    {
        AdRequest.Builder builder = new AdRequest.Builder();
        if (testDevice)
            builder.AddTestDevice(AdRequest.TestDeviceSimulator);
        return builder.Build();
    }

    void RequestInterstitial()
    {
        interstitial = new InterstitialAd(unitIdInterstitial);
        // The next interstitial is requested once the shown one closes.
        interstitial.OnAdClosed += (sender, args) => RequestInterstitial();
        interstitial.LoadAd(CreateRequest());
    }

    public void ShowBanner()
    {
        if (isInitialized)
            bannerView.Show();
    }

    public void HideBanner()
    {
        if (isInitialized)
            bannerView.Hide();
    }

    public void ShowInterstitialAd()
    {
        if (isInitialized && interstitial.IsLoaded())
            interstitial.Show();
    }

    /// <summary>
    /// The reward's amount goes to the coins, then callBack runs. requestNext also loads the next
    /// video.
    /// </summary>
    public void ShowRewardAd(Action callBack, bool requestNext)
    {
        if (isInitialized && rewardVideo.IsLoaded())
        {
            // The callback is stored before Show because the reward event can fire while Show is
            // running; the event then finds this callback.
            rewardCallBack = callBack;
            rewardVideo.Show();
            if (requestNext)
                RequestRewardVideo();
        }
    }

    public void RequestRewardVideo()
    {
        if (isInitialized)
            rewardVideo.LoadAd(CreateRequest(), unitIdRewardVideo);
    }

    void HandleRewarded(object sender, Reward args)
    {
        // Amount is a double and the cast truncates it, so a reward of 10.0 adds 10.
        BM_GameManager.Instance.GetReWardPoint((int)args.Amount);
        if (rewardCallBack != null)
            rewardCallBack();
    }

    void HandleFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Reward video failed to load: " + args.Message);
    }
}
