/*
 * Static wrapper around one Java plugin object reached through Unity's AndroidJavaObject bridge.
 * plugin starts null, so init must run before any method that forwards to it. Each forwarding
 * method passes its arguments to the Java method of the same or a similar name and returns the
 * result. hasHardBilling, CheckShadowAvailable and isPay for id 0 answer without the plugin.
 */
using System;
using UnityEngine;

public class Yodo1AndroidManager
{
	public static void init()
	{
		// Once plugin exists, later calls leave it in place, so init may be called again.
		if (Yodo1AndroidManager.plugin == null)
		{
			using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					Yodo1AndroidManager.plugin = new AndroidJavaObject("com.valdedor.Yodo1Manager.Yodo1Manager", new object[0]);
				}
			}
		}
	}

	/// <summary>
	/// The product string and the callback object and method names go to the Java pay method
	/// unchanged; UIToastByBuy supplies them.
	/// </summary>
	public static void pay(string productId, string gameObjectName, string funName)
	{
		Yodo1AndroidManager.plugin.Call("pay", new object[]
		{
			productId,
			gameObjectName,
			funName
		});
	}

	public static bool isPay(int id)
	{
		// Id 0 counts as paid without asking the plugin. Other ids look up their string in
		// productID, so they must be below 11.
		return id == 0 || Yodo1AndroidManager.plugin.Call<bool>("isPay", new object[]
		{
			Yodo1AndroidManager.productID[id]
		});
	}

	public static bool isExitGameView()
	{
		return Yodo1AndroidManager.plugin.Call<bool>("isExitGameView", new object[0]);
	}

	public static bool hasHardBilling()
	{
		return false;
	}

	public static bool HasKT()
	{
		return Yodo1AndroidManager.plugin.Call<bool>("HasKT", new object[0]);
	}

	public static bool isShowBaiduExitGame()
	{
		return Yodo1AndroidManager.plugin.Call<bool>("isShowBaiduExitGame", new object[0]);
	}

	public static bool isHasGift()
	{
		return Yodo1AndroidManager.plugin.Call<bool>("isHasGift", new object[0]);
	}

	/// <summary>
	/// The channel, banner, version and pay-channel queries use CallStatic and so reach static Java
	/// methods; the other methods call instance methods.
	/// </summary>
	public static string getChannelName()
	{
		return Yodo1AndroidManager.plugin.CallStatic<string>("getChannelName", new object[0]);
	}

	public static string getBannerPercent()
	{
		return Yodo1AndroidManager.plugin.CallStatic<string>("bannerPercent", new object[0]);
	}

	public static string getVersionName()
	{
		return Yodo1AndroidManager.plugin.CallStatic<string>("getVersionName", new object[0]);
	}

	public static string getPayChannelName()
	{
		return Yodo1AndroidManager.plugin.CallStatic<string>("getPayChannelName", new object[0]);
	}

	public static bool isMusicAvailable()
	{
		return Yodo1AndroidManager.plugin.Call<bool>("isMusicAvailable", new object[0]);
	}

	public static void showMoreGames()
	{
		Yodo1AndroidManager.plugin.Call("showMoreGames", new object[0]);
	}

	public static void showAd()
	{
		Yodo1AndroidManager.plugin.Call("showAd", new object[0]);
	}

	public static void exitGame()
	{
		Yodo1AndroidManager.plugin.Call("exitGame", new object[0]);
	}

	public static void exitGameBaidu()
	{
		Yodo1AndroidManager.plugin.Call("exitGameBaidu", new object[0]);
	}

	public static string getBasicConfigValue(string key)
	{
		return Yodo1AndroidManager.plugin.Call<string>("getBasicConfigValue", new object[]
		{
			key
		});
	}

	public static string getPhoneModel()
	{
		return Yodo1AndroidManager.plugin.Call<string>("getPhoneModel", new object[0]);
	}

	public static bool isShowActivationCode()
	{
		return Yodo1AndroidManager.plugin.Call<bool>("isShowActivationCode", new object[0]);
	}

	public static void showActivationCodeDialog()
	{
		Yodo1AndroidManager.plugin.Call("showActivationCodeDialog", new object[0]);
	}

	public static void OpenUri(string url)
	{
		Yodo1AndroidManager.plugin.Call("OpenUri", new object[]
		{
			url
		});
	}

	public static bool CheckShadowAvailable()
	{
		// Returns false, after logging a marker line, when the device model string contains the
		// name tested here, and true otherwise; it needs no plugin.
		if (SystemInfo.deviceModel.Contains("Xiaomi"))
		{
			Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>is xiao mi");
			return false;
		}
		return true;
	}

	public static string getRankID()
	{
		return Yodo1AndroidManager.plugin.Call<string>("getRankID", new object[0]);
	}

	public static bool isShowMoreGameButton()
	{
		return Yodo1AndroidManager.plugin.Call<bool>("isShowMoreGameButton", new object[0]);
	}

	private static AndroidJavaObject plugin;

	/// <summary>
	/// Order matches the product index used by UIToastByBuy, so entry i is the plugin id for
	/// product i.
	/// </summary>
	public static string[] productID = new string[]
	{
		"activate",
		"buyCoin0",
		"buyCoin1",
		"buyCoin2",
		"unlockAll",
		"supergift",
		"Hallowmas",
		"cemetery",
		"toy",
		"gift",
		"zoo"
	};

	public static bool isPassActive = false;
}
