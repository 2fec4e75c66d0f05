// Stand-in for the ad plug-in (MoPubAds, MoPubAdPosition, NativeAds): no ad network here. Each call
// logs what the ad SDK would be asked; no ad is shown and no callback fires by itself.
using UnityEngine;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds
{
	public const string _bannerAdUnitId = "banner-unit";
	public const string _interstitialOnStartId = "interstitial-start-unit";
	public const string _interstitialOnGpEndId = "interstitial-gameplay-end-unit";
	public const string _rewardedOnCarSelection = "rewarded-car-selection-unit";
	// The PlayerPrefs key of the remove-ads purchase.
	public const string _RemoveAdPrefs = "RemoveAds";

	static void Ask(string call) { Debug.Log("MoPubAds." + call); }

	public static void addBannerAdUnit(string adUnitId) { Ask("addBannerAdUnit(" + adUnitId + ")"); }
	public static void addInterstitialAdUnit(string adUnitId) { Ask("addInterstitialAdUnit(" + adUnitId + ")"); }
	public static void addRewardedAdUnit(string adUnitId) { Ask("addRewardedAdUnit(" + adUnitId + ")"); }
	public static void initMoPubPlugin() { Ask("initMoPubPlugin()"); }
	public static void showLogs(bool show) { Ask("showLogs(" + show + ")"); }
	public static void initBanner(string adUnitId, MoPubAdPosition position) { Ask("initBanner(" + adUnitId + ", " + position + ")"); }
	public static void showBanner(string adUnitId) { Ask("showBanner(" + adUnitId + ")"); }
	public static void hideBanner(string adUnitId) { Ask("hideBanner(" + adUnitId + ")"); }
	public static void loadAd(string adUnitId) { Ask("loadAd(" + adUnitId + ")"); }
	public static void showAd(string adUnitId) { Ask("showAd(" + adUnitId + ")"); }
	public static void initializeRewardVideo(string adUnitId) { Ask("initializeRewardVideo(" + adUnitId + ")"); }
	public static void requestRewardVideo(string adUnitId) { Ask("requestRewardVideo(" + adUnitId + ")"); }
	/// <summary>
	/// Only logs: no video plays and no reward or close event follows, whereas MoPub raises its
	/// rewarded-video events after the video is shown.
	/// </summary>
	public static void showRewardVideo(string adUnitId) { Ask("showRewardVideo(" + adUnitId + ")"); }

	public static void initNativeAd(int width, int height, float x, float y, NativeAds.GRAVITY gravity)
	{
		Ask("initNativeAd(" + width + ", " + height + ", " + x + ", " + y + ", " + gravity + ")");
	}

	public static void ShowNativeAd() { Ask("ShowNativeAd()"); }
	public static void HideNativeAd() { Ask("HideNativeAd()"); }
}

public class NativeAds
{
	public enum GRAVITY { GRAVITY_TOP }

	static NativeAds instance;
	public static NativeAds Instance() { return instance ?? (instance = new NativeAds()); }

	public void LoadAdContent() { Debug.Log("NativeAds.LoadAdContent()"); }
}
