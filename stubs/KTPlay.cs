// Plain stand-in for the KTPlay social SDK (its Unity classes and its service) and for its Java
// adapter, which keeps each leaderboard's scores. Every callback is answered as on Android: a
// JSON text sent through UnityPlayer.UnitySendMessage to the object's name and the callback's
// method name. The login and notice views take typed lines from standard input. KTPLAY_ENABLED=false
// switches KTPlay off: then it answers nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using com.unity3d.player;

public class KTUser
{
	public string userId;
	public string nickname;
	public string headerUrl = string.Empty;
	public long score;
}

public class KTError
{
	public int code;
	public string description;
}

/// <summary>The text of every callback.</summary>
internal class KTAnswer
{
	private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
	public string evt;
	public KTError playError;
	public KTUser user;
	public bool isLogin;
	public bool hasNewActivity;
	public string linkScheme;
	public KTPlayLeaderboard.KTLeaderboardPaginator paginator;

	public static KTAnswer Parse(string s) => JsonSerializer.Deserialize<KTAnswer>(s, options);
	public static KTAnswer Error(int code, string description) => new KTAnswer { evt = "OnKTError", playError = new KTError { code = code, description = description } };
	public static (string, string) To(MonoBehaviour obj, Delegate callback) => (obj.gameObject.name, callback.Method.Name);

	public void Send((string obj, string method) to)
	{
		if (KTPlay.IsEnabled() && to.obj != null)
			UnityPlayer.UnitySendMessage(to.obj, to.method, JsonSerializer.Serialize(this, options));
	}
}

public class KTPlay
{
	public delegate void Callback(string s);
	private static bool showing;
	private static bool notificationsOn = true;
	private static (string, string) activityCallback, deepLinkCallback;

	public class KTPlayCallbackParams
	{
		public enum KTPlayEvent { OnKTError, OnActivityStatusChanged, OnDeepLink }
		public KTPlayEvent KTPlayEventResult;
		public KTError playError;
		public bool hasNewActivity;
		public string linkScheme;

		public KTPlayCallbackParams(string s)
		{
			KTAnswer a = KTAnswer.Parse(s);
			KTPlayEventResult = Enum.Parse<KTPlayEvent>(a.evt);
			playError = a.playError;
			hasNewActivity = a.hasNewActivity;
			linkScheme = a.linkScheme;
		}
	}

	public static bool IsEnabled() => Environment.GetEnvironmentVariable("KTPLAY_ENABLED") != "false";
	public static bool IsShowing() => showing;

	public static void Show()
	{
		if (!IsEnabled())
			return;
		showing = true;
		Console.WriteLine("[KTPlay] view shown");
		ActivityStatus(false);
	}

	public static void Dismiss()
	{
		if (showing)
			Console.WriteLine("[KTPlay] view closed");
		showing = false;
	}

	public static void SetNotificationEnabled(bool isEnabled) => notificationsOn = isEnabled;
	public static void SetActivityStatusChangedCallback(MonoBehaviour obj, Callback callback) => activityCallback = KTAnswer.To(obj, callback);
	public static void SetDeepLinkCallback(MonoBehaviour obj, Callback callback) => deepLinkCallback = KTAnswer.To(obj, callback);

	/// <summary>The notice view, while notifications are on: a typed line is a deep link the player follows.</summary>
	public static void ShowInterstitialNotification()
	{
		if (!IsEnabled() || !notificationsOn)
			return;
		Console.WriteLine("[KTPlay] notice view: type a deep link to follow it, or an empty line to close it");
		string link = Console.ReadLine();
		if (!string.IsNullOrEmpty(link))
			new KTAnswer { evt = "OnDeepLink", linkScheme = link }.Send(deepLinkCallback);
	}

	internal static void ActivityStatus(bool hasNewActivity) => new KTAnswer { evt = "OnActivityStatusChanged", hasNewActivity = hasNewActivity }.Send(activityCallback);
}

public class KTAccountManager
{
	public delegate void Callback(string s);
	private static readonly Dictionary<string, KTUser> users = new Dictionary<string, KTUser>();
	private static KTUser current;
	private static (string, string) statusCallback;

	public class KTAccountManagerCallbackParams
	{
		public enum KTAccountManagerEvent { OnKTError, KTPlayAccountEventLoginViewLogin, KTPlayAccountEventStatusChange, KTPlayAccountEventUserProfile }
		public KTAccountManagerEvent accountManagerEventResult;
		public KTError playError;
		public KTUser oneUser;
		public KTUser statusUser;
		public bool isLogin;

		public KTAccountManagerCallbackParams(string s)
		{
			KTAnswer a = KTAnswer.Parse(s);
			accountManagerEventResult = Enum.Parse<KTAccountManagerEvent>(a.evt);
			playError = a.playError;
			oneUser = statusUser = a.user;
			isLogin = a.isLogin;
		}
	}

	public static bool IsLoggedIn() => current != null;
	public static KTUser CurrentAccount() => current;
	public static void SetLoginStatusChangedCallback(MonoBehaviour obj, Callback callback) => statusCallback = KTAnswer.To(obj, callback);

	/// <summary>The login view: the player types a name; an empty line cancels.</summary>
	public static void ShowLoginView(bool closeable, MonoBehaviour obj, Callback callback)
	{
		if (!KTPlay.IsEnabled())
			return;
		Console.WriteLine("[KTPlay] login view: type your name, or an empty line to cancel");
		string name = Console.ReadLine();
		if (string.IsNullOrEmpty(name))
		{
			KTAnswer.Error(1, "Cancelled").Send(KTAnswer.To(obj, callback));
			return;
		}
		if (!users.TryGetValue(name, out current))
			users[name] = current = new KTUser { userId = name, nickname = name };
		new KTAnswer { evt = "KTPlayAccountEventLoginViewLogin", user = current }.Send(KTAnswer.To(obj, callback));
		StatusChange();
	}

	public static void logout()
	{
		if (current == null)
			return;
		current = null;
		StatusChange();
	}

	public static void UserProfile(string userId, MonoBehaviour obj, Callback callback)
	{
		KTAnswer answer = users.TryGetValue(userId, out KTUser user) ? new KTAnswer { evt = "KTPlayAccountEventUserProfile", user = user } : KTAnswer.Error(2, "No such user");
		answer.Send(KTAnswer.To(obj, callback));
	}

	private static void StatusChange() => new KTAnswer { evt = "KTPlayAccountEventStatusChange", isLogin = current != null, user = current }.Send(statusCallback);
}

public class KTPlayLeaderboard
{
	public delegate void Callback(string s);

	public class KTLeaderboardPaginator
	{
		public string leaderboardName;
		public double myRank;
		public string myScore;
		public List<KTUser> items;
	}

	public class KTLeaderboardCallbackParams
	{
		public enum KTLeaderboardEvent { OnKTError, KTPlayLeaderboardEventGlobalLeaderboard, KTPlayLeaderboardEventReportScore }
		public KTLeaderboardEvent leaderboardEventResult;
		public KTError playError;
		public KTLeaderboardPaginator globalLeaderboardPageinator;

		public KTLeaderboardCallbackParams(string s)
		{
			KTAnswer a = KTAnswer.Parse(s);
			leaderboardEventResult = Enum.Parse<KTLeaderboardEvent>(a.evt);
			playError = a.playError;
			globalLeaderboardPageinator = a.paginator;
		}
	}

	public static void GlobalLeaderboard(string leaderboardId, int startIndex, int count, MonoBehaviour obj, Callback callback) => KTLeaderboardAndroid.GlobalLeaderboard(leaderboardId, startIndex, count, obj, callback);
	public static void ReportScore(long score, string leaderboardId, MonoBehaviour obj, Callback callback) => KTLeaderboardAndroid.ReportScore(score, leaderboardId, obj, callback);
}

public class KTPlayAndroid
{
	public static AndroidJavaClass joKTPlayAdapter = new AndroidJavaClass("com.ktplay.adapter.KTPlayAdapter");
}

namespace com.ktplay.adapter
{
	/// <summary>The Java side: each board keeps each player's best score.</summary>
	public class KTPlayAdapter
	{
		private static readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();

		public static void reportScore(long score, string leaderboardId, string obj, string method)
		{
			KTUser user = SignedIn(obj, method);
			if (user == null)
				return;
			Dictionary<string, long> board = Board(leaderboardId);
			board[user.userId] = board.TryGetValue(user.userId, out long best) ? Math.Max(best, score) : score;
			new KTAnswer { evt = "KTPlayLeaderboardEventReportScore" }.Send((obj, method));
			KTPlay.ActivityStatus(true);
		}

		/// <summary>Answers the player's rank and score, and count players in rank order from startIndex.</summary>
		public static void globalLeaderboard(string leaderboardId, int startIndex, int count, string obj, string method)
		{
			KTUser user = SignedIn(obj, method);
			if (user == null)
				return;
			List<KeyValuePair<string, long>> ranked = Board(leaderboardId).OrderByDescending(p => p.Value).ToList();
			int mine = ranked.FindIndex(p => p.Key == user.userId);
			new KTAnswer
			{
				evt = "KTPlayLeaderboardEventGlobalLeaderboard",
				paginator = new KTPlayLeaderboard.KTLeaderboardPaginator
				{
					leaderboardName = leaderboardId,
					myRank = mine + 1,
					myScore = mine < 0 ? "0" : ranked[mine].Value.ToString(),
					items = ranked.Skip(startIndex).Take(count).Select(p => new KTUser { userId = p.Key, nickname = p.Key, score = p.Value }).ToList()
				}
			}.Send((obj, method));
		}

		private static KTUser SignedIn(string obj, string method)
		{
			KTUser user = KTAccountManager.CurrentAccount();
			if (user == null)
				KTAnswer.Error(3, "Not logged in").Send((obj, method));
			return user;
		}

		private static Dictionary<string, long> Board(string id) => boards.TryGetValue(id, out Dictionary<string, long> board) ? board : boards[id] = new Dictionary<string, long>();
	}
}
