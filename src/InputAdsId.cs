/*
 * Holds the ad app and unit IDs set in the inspector and passes them, with the test-device flag,
 * to AdsManager when InitAds is called. With TestAds on, all four IDs are replaced by a fixed set
 * before the check.
 */
using UnityEngine;

public class InputAdsId : MonoBehaviour
{
    private static InputAdsId _instance = null;

    public static InputAdsId instance
    {
        get
        {
            // The instance is found in the scene on first access and cached. If no InputAdsId
            // exists this returns null and searches again on the next access.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(InputAdsId)) as InputAdsId;
            }
            return _instance;
        }
    }

    [SerializeField] string appId;

    [SerializeField] string unitIdBanner;

    [SerializeField] string unitidInterstitial;

    [SerializeField] string unitIdRewardVideo;
    [SerializeField] bool TestAds;
    [SerializeField] bool TestDevice;

    public void InitAds()
    {
        if (TestAds)
        {
            appId = "ca-app-pub-3940256099942544~3347511713";
            unitIdBanner = "ca-app-pub-3940256099942544/6300978111";
            unitidInterstitial = "ca-app-pub-3940256099942544/1033173712";
            unitIdRewardVideo = "ca-app-pub-3940256099942544/5224354917";
        }
        // Initialisation is skipped if any of the four IDs is an empty string.
        if (appId.Equals("") == false && unitIdBanner.Equals("") == false && unitidInterstitial.Equals("") == false && unitIdRewardVideo.Equals("") == false)
        {
            AdsManager.instance._Initialize(TestDevice, appId, unitIdBanner, unitidInterstitial, unitIdRewardVideo);
        }

    }
}
