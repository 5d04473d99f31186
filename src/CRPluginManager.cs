using UnityEngine;

/// <summary>
/// Front for the Android ads and share plug-in. Its answers land on the single hidden instance,
/// which hands each to the pending handler.
/// </summary>
public class CRPluginManager : MonoBehaviour
{
	public const string INSTANCE_NAME = "CRPluginManager";
	private const string PLUGIN_CLASS = "com.adsplugin.AdsSharePlugin";
	private static CRPluginManager instance;
	private AndroidJavaClass plugin;

	/// <summary>
	/// Created on first use as a new GameObject named INSTANCE_NAME, which carries the methods the
	/// plug-in answers to.
	/// </summary>
	public static CRPluginManager Instance{
		get{
			if(instance == null){
				GameObject go = new GameObject(INSTANCE_NAME);
				instance = go.AddComponent<CRPluginManager>();
			}
			return instance;
		}
	}

	private void Awake()
	{
		plugin = new AndroidJavaClass(PLUGIN_CLASS);
	}

	public void ShowBannerAd(){
		plugin.CallStatic("showBanner");
	}

	public void HideBannerAd(){
		plugin.CallStatic("hideBanner");
	}

	public void ShowInterstitialAd(){
		plugin.CallStatic("showInterstitial");
	}

	public void ShowVideoAds(OnVideoAdsRewardsHandle callback){
		onVideoAdsRewards = callback;
		plugin.CallStatic("showVideo", INSTANCE_NAME, "OnVideoAdsResult");
	}

	public void SNSShare(string message, string url, string image, OnShareResponseHandler callback){
		onShareResponse = callback;
		plugin.CallStatic("share", message, url, image, INSTANCE_NAME, "OnShareResult");
	}

	/// <summary>
	/// "1|reward" when the video played, "0|" when there was none.
	/// </summary>
	private void OnVideoAdsResult(string s){
		string[] result = s.Split('|');
		if(onVideoAdsRewards != null){
			onVideoAdsRewards(result[0] == "1", result[1]);
			onVideoAdsRewards = null;
		}
	}

	private void OnShareResult(string s){
		if(onShareResponse != null){
			onShareResponse(s == "1");
			onShareResponse = null;
		}
	}

	public delegate void OnVideoAdsRewardsHandle(bool success, string rewards);
	private OnVideoAdsRewardsHandle onVideoAdsRewards = null;

	public delegate void OnShareResponseHandler(bool success);
	private OnShareResponseHandler onShareResponse = null;
}
