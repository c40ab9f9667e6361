// Stand-in for the game's ad mediation layer and its networks (Unity Ads, Heyzap, StartApp,
// AdMob, AppLovin): each call prints the ad that it shows or hides. No network, no real ad.
using UnityEngine;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    static void Show(string ad) { Debug.Log("Ads: " + ad); }

    public void HideBanner() { Show("banner hidden"); }
    public void ShowBannerAtTop() { Show("banner at top"); }
    public void ShowInterstitial() { Show("interstitial"); }
    public void ShowUnityHeyzappStartapp() { Show("interstitial (Unity Ads, Heyzap, StartApp)"); }
    public void ShowHeyzappAmobStartapp() { Show("interstitial (Heyzap, AdMob, StartApp)"); }
    public void ShowUnityAdmobStartapp() { Show("interstitial (Unity Ads, AdMob, StartApp)"); }
    public void ShowAppLovinStartApp() { Show("interstitial (AppLovin, StartApp)"); }
    public void ShowApLovinRewardedVideo() { Show("rewarded video (AppLovin)"); }

    /// <summary>Plays the video through and hands the reward on to the level in play.</summary>
    public void ShowRewardedUnityStartappAdmob()
    {
        Show("rewarded video (Unity Ads, StartApp, AdMob) played through");
        if (GameDesign.Instance != null) GameDesign.Instance.reward();
    }
}
