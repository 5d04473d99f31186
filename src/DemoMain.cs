/*
 * Draws an immediate-mode test panel of five buttons that each forward to the CRPluginManager
 * singleton to show or hide a banner, show an interstitial, play a rewarded video or post a share.
 * The video and share buttons pass OnVideoAdsResult and OnSNSResponse as delegates, so their
 * outcomes arrive later through those methods rather than from the button press.
 */
using UnityEngine;

public class DemoMain : MonoBehaviour {
	private string shareMessage = "Crossy Road Test !!!!!";
	/// <summary>
	/// Neither this nor shareImage is assigned anywhere after initialization, so every share sends
	/// empty strings for the link and the image along with the message.
	/// </summary>
	private string shareUrl = string.Empty;
	private string shareImage = string.Empty;

	void Start () {
		InitDemo();
	}
	void InitDemo(){
	}

	/// <summary>
	/// GUILayout.Button returns true only while handling the click event, so each plugin call fires
	/// once per press even though OnGUI runs several times per frame.
	/// </summary>
	void OnGUI(){
		int xLimit = 180;
		int yLimit = 60;

		if (GUILayout.Button("[1.1] ShowBanner", GUILayout.Width(xLimit), GUILayout.Height(yLimit))) {
			Debug.Log (">>>>> Show Banner >>>>>>>");
			CRPluginManager.Instance.ShowBannerAd();
		}
		
		if (GUILayout.Button("[1.2] HideBanner", GUILayout.Width(xLimit), GUILayout.Height(yLimit))) {
			Debug.Log (">>>>> Hide Banner >>>>>>>");
			CRPluginManager.Instance.HideBannerAd();
		}
		
		if (GUILayout.Button("[2] Show Interstitial", GUILayout.Width(xLimit), GUILayout.Height(yLimit))) {
			Debug.Log (">>>>> Show Interstitial >>>>>>>");
			CRPluginManager.Instance.ShowInterstitialAd();
		}
		
		if (GUILayout.Button("[3] Show Feeds", GUILayout.Width(xLimit), GUILayout.Height(yLimit))) {
			Debug.Log (">>>>> Show Feeds >>>>>>>");
			CRPluginManager.Instance.ShowVideoAds(new CRPluginManager.OnVideoAdsRewardsHandle(OnVideoAdsResult));
		}
		
		if (GUILayout.Button("[4] SNS Share", GUILayout.Width(xLimit), GUILayout.Height(yLimit))) {
			Debug.Log (">>>>> SNS Share >>>>>>>");
			CRPluginManager.Instance.SNSShare(shareMessage, shareUrl, shareImage, new CRPluginManager.OnShareResponseHandler(OnSNSResponse));
		}
	}

	void OnSNSResponse(bool success){
		if(success){
			Debug.Log("====> SNS Share Success!!!");
		}else{
			Debug.Log("====> SNS Share Fail !!!");
		}
	}

	/// <summary>
	/// The rewards string is ignored; only the success flag decides which line is logged.
	/// </summary>
	void OnVideoAdsResult(bool success, string rewards){
		if(success){
			Debug.Log("====> Video Ads is Over, and Success");
		}else{
			Debug.Log("====> Can't find Video to play!!!");
		}
	}
}
