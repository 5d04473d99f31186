// Plain stand-ins for the game's Java plug-ins, reached through AndroidJavaClass and
// AndroidJavaObject: the payment and channel plug-in, the analytics SDK, and the ads and share
// plug-in. They answer as native code does, through UnityPlayer.UnitySendMessage, and print what
// the device would do. Settings are environment variables (README lists them).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using com.unity3d.player;

namespace com.valdedor.Yodo1Manager
{
	/// <summary>
	/// A billing stand-in: every product is unpaid, and pay answers failure ("2"), unless a test's
	/// own call put the product in paid; then it answers success ("1"). Queries answer from the
	/// settings PAY_ followed by the member's name.
	/// </summary>
	public class Yodo1Manager
	{
		internal static readonly HashSet<string> paid = new HashSet<string>();

		private static string Setting(string fallback, [CallerMemberName] string member = null) => Environment.GetEnvironmentVariable("PAY_" + member) ?? fallback;
		private static bool Flag(string fallback = "false", [CallerMemberName] string member = null) => Setting(fallback, member) == "true";
		private static void Do(string what) => Console.WriteLine("[payment plug-in] " + what);

		public void pay(string productId, string gameObject, string method)
		{
			Do("pay " + productId);
			UnityPlayer.UnitySendMessage(gameObject, method, isPay(productId) ? "1" : "2");
		}

		public bool isPay(string productId) => paid.Contains(productId);
		public bool isExitGameView() => Flag();
		public bool HasKT() => Flag("true");
		public bool isShowBaiduExitGame() => Flag();
		public bool isHasGift() => Flag();
		public bool isMusicAvailable() => Flag("true");
		public bool isShowActivationCode() => Flag();
		public bool isShowMoreGameButton() => Flag();
		public string getBasicConfigValue(string key) => Environment.GetEnvironmentVariable("PAY_config_" + key) ?? string.Empty;
		public string getPhoneModel() => UnityEngine.SystemInfo.deviceModel;
		public string getRankID() => Setting(string.Empty);
		public void showMoreGames() => Do("more games shown");
		public void showAd() => Do("ad shown");
		public void exitGame() => Do("exit game");
		public void exitGameBaidu() => Do("Baidu exit game");
		public void showActivationCodeDialog() => Do("activation code dialog shown");
		public void OpenUri(string url) => Do("open " + url);
		public static string getChannelName() => Setting("default");
		public static string bannerPercent() => Setting("0");
		public static string getVersionName() => Setting("1.0");
		public static string getPayChannelName() => Setting("default");
	}
}

namespace com.umeng.analytics
{
	public class MobclickAgent
	{
		public static void onEvent(object context, string eventId) => Console.WriteLine("[analytics] " + eventId);
	}
}

namespace com.adsplugin
{
	/// <summary>
	/// Ads and share stand-in. A rewarded video plays and succeeds with the reward ADS_VIDEO_REWARD,
	/// unless ADS_VIDEO_AVAILABLE is false; a share fails when there is nothing to share.
	/// </summary>
	public class AdsSharePlugin
	{
		public static void showBanner() => Console.WriteLine("[ads] banner shown");
		public static void hideBanner() => Console.WriteLine("[ads] banner hidden");
		public static void showInterstitial() => Console.WriteLine("[ads] interstitial shown");

		/// <summary>Answers "1|reward" when the video played, "0|" when there was none.</summary>
		public static void showVideo(string gameObject, string method)
		{
			bool available = Environment.GetEnvironmentVariable("ADS_VIDEO_AVAILABLE") != "false";
			string reward = Environment.GetEnvironmentVariable("ADS_VIDEO_REWARD") ?? "1";
			Console.WriteLine(available ? "[ads] rewarded video played, reward " + reward : "[ads] no video available");
			UnityPlayer.UnitySendMessage(gameObject, method, available ? "1|" + reward : "0|");
		}

		/// <summary>Answers "1" when shared, "0" when message and url are both empty.</summary>
		public static void share(string message, string url, string image, string gameObject, string method)
		{
			bool any = message != string.Empty || url != string.Empty;
			Console.WriteLine(any ? "[share] " + message + " " + url + " " + image : "[share] nothing to share");
			UnityPlayer.UnitySendMessage(gameObject, method, any ? "1" : "0");
		}
	}
}
