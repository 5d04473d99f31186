/*
 * Sends analytics events to the Android analytics SDK: Awake stores this component in the static
 * instance, and each event goes to the SDK with the game's current activity.
 */
using UnityEngine;

/// <summary>
/// Front for the analytics plug-in.
/// </summary>
public class SDKManager : MonoBehaviour
{
	private void Awake()
	{
		SDKManager.instance = this;
	}

	public void UmengAnalytics(string eventId)
	{
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				using (AndroidJavaClass agent = new AndroidJavaClass("com.umeng.analytics.MobclickAgent"))
				{
					agent.CallStatic("onEvent", new object[]
					{
						activity,
						eventId
					});
				}
			}
		}
	}

	/// <summary>
	/// Null until an SDKManager has woken.
	/// </summary>
	public static SDKManager instance;
}
