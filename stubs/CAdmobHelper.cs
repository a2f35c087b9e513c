// Stand-in for the ad service helper: banners and interstitials are printed; a rewarded video is "loaded" by
// LoadVideoAds and, when shown, plays at once and rewards 1.
using UnityEngine;

public enum eAdMobHelperBannerPosition { TOP_CENTER }

public class CAdmobHelper : MonoBehaviour
{
    static CAdmobHelper _Instance;
    bool mbVideoLoaded;

    public static CAdmobHelper Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new GameObject("CAdmobHelper").AddComponent<CAdmobHelper>();
                DontDestroyOnLoad(_Instance.gameObject);
            }
            return _Instance;
        }
    }

    public void ShowBannerAds(eAdMobHelperBannerPosition position) { Debug.Log("ad banner " + position); }
    public void RemoveAds(bool value) { Debug.Log("ad banner removed"); }
    public void ShowInterstitialAds() { Debug.Log("ad interstitial"); }
    public bool isLoaded() { return mbVideoLoaded; }

    public void LoadVideoAds()
    {
        mbVideoLoaded = true;
        Debug.Log("ad video loaded");
    }

    public void ShowRewardedAd(System.Action<int> onRewarded)
    {
        if (!mbVideoLoaded) return;
        mbVideoLoaded = false;
        Debug.Log("ad video watched");
        onRewarded(1);
    }
}
