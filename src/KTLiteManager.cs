/*
 * Wraps the KTPlay SDK behind a lazily created singleton GameObject, so callers get typed delegate
 * results instead of raw string callbacks. Each request stores the caller's delegate in an
 * instance field and registers a private method of the singleton with the SDK. That method parses
 * the string into the SDK's params type and forwards a success flag and payload. Login pairs the
 * SDK callback with a coroutine that polls IsLoggedIn and then fetches the user profile.
 * Leaderboard and score requests arm an Invoke timeout that the real response cancels. Only one
 * pending delegate is held per kind, so a new request replaces the previous one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class KTLiteManager : MonoBehaviour
{
	public const string INSTANCE_NAME = "KTLiteManager";
	/// <summary>
	/// Passed as the first argument of KTAccountManager.ShowLoginView on every login request.
	/// </summary>
	public static bool canLoginViewClose = true;
	private static KTLiteManager instance;
	/// <summary>
	/// Guards against starting a second polling coroutine; StopLoginCheck clears it.
	/// </summary>
	private bool isOnLogin = false;
	private KTPlay ktPlayInstance;
	
	/// <summary>
	/// Seconds before Invoke runs the leaderboard or score timeout handler, so with 5 a request
	/// unanswered after 5 seconds reports false.
	/// </summary>
	public static float TIME_OUT_DURATION = 5f;
	/// <summary>
	/// Set when a leaderboard or score request starts, and cleared when a result or timeout is
	/// delivered to a registered delegate.
	/// </summary>
	public static bool isRequesting = false;

	/// <summary>
	/// The first access creates a GameObject named INSTANCE_NAME, adds this component and runs
	/// Init. Awake is empty, so the status callback is registered only through this path.
	/// </summary>
	public static KTLiteManager Instance{
		get{
			if(instance == null){
				GameObject go = new GameObject(INSTANCE_NAME);
				instance = go.AddComponent<KTLiteManager>();
				instance.Init();
			}
			return instance;
		}
	}

	public static bool IsLoggedIn{
		get{return KTAccountManager.IsLoggedIn();}
	}

	public static bool IsEnabled{
		get{
			return KTPlay.IsEnabled();
		}
	}

	public static bool IsShowing{
		get{
			return KTPlay.IsShowing();
		}
	}

	public static KTUser CurrentUser{
		get{
			return KTAccountManager.CurrentAccount();
		}
	}

	public static bool IsAccountAvaliable{
		get{
			return IsEnabled && IsLoggedIn;
		}
	}

	private void Awake()
	{
	}

	private void Init()
	{
		// Registers for login status changes for the singleton's lifetime, so a pending login can
		// also be completed by OnLoginStatusChange.
		KTAccountManager.SetLoginStatusChangedCallback(this, new KTAccountManager.Callback(OnLoginStatusChange));
	}

	//====================================================================================
	// KTPlay
	//====================================================================================
	public static void ShowKTPlay(){
		KTPlay.Show();
	}

	//====================================================================================
	// KTAccountManager
	//====================================================================================
	public static void ShowLoginView(OnKTLoginHandler loginCallback){		
		// Overwrites any login delegate still pending from an earlier call.
		Instance.onLoginCallback = loginCallback;
		KTAccountManager.ShowLoginView(canLoginViewClose, Instance, new KTAccountManager.Callback(Instance.OnKTLoginCallBack));
		// Polling runs alongside the view and completes the login through the profile fetch.
		Instance.StartLoginCheck();
	}

	public static void Logout(){
		KTAccountManager.logout();
	}

	/// <summary>
	/// Result codes to the caller are 1 with a user for success, 0 for failure and 2 for
	/// cancellation. On cancellation the delegate is reported to but left set, while other errors
	/// clear it after reporting 0.
	/// </summary>
	private void OnKTLoginCallBack(string s){
		Debug.Log(">>>>>>>> OnKTLoginCallBack: " + s);
		KTAccountManager.KTAccountManagerCallbackParams obj = new KTAccountManager.KTAccountManagerCallbackParams(s); 
		switch (obj.accountManagerEventResult)
		{
		case KTAccountManager.KTAccountManagerCallbackParams.KTAccountManagerEvent.OnKTError:
			Debug.LogWarning(">>> Login KT Error: " + obj.playError.code + " des: " + obj.playError.description);
			// Stops the polling coroutine so it does not fetch a profile after a failed login.
			StopLoginCheck();

			// Cancellation is recognised only by an exact match on the error description.
			if( obj.playError.description == "Cancelled"){
				Debug.Log(">>>>> User Cancel");
				if(onLoginCallback != null){
					onLoginCallback(2);
				}
			}else{
				if(onLoginCallback != null){
					onLoginCallback(0);
					onLoginCallback = null;
				}
			}
			break;
		case KTAccountManager.KTAccountManagerCallbackParams.KTAccountManagerEvent.KTPlayAccountEventLoginViewLogin:
			KTUser user = obj.oneUser;
			if(onLoginCallback != null){
				onLoginCallback(1, user);
				onLoginCallback = null;
			}
			break;
		}
	}

	/// <summary>
	/// Whichever of this method, OnKTLoginCallBack or OnGetUserProfile reports first answers the
	/// caller and clears the delegate, so the later ones find it null and do nothing.
	/// </summary>
	private void OnLoginStatusChange(string s){
		Debug.Log("===> OnLoginStatusChange: \n" + s);
		KTAccountManager.KTAccountManagerCallbackParams obj = new KTAccountManager.KTAccountManagerCallbackParams(s); 
		Debug.Log(">>>> accountManagerEventResult: " + obj.accountManagerEventResult);
		switch (obj.accountManagerEventResult)
		{
		case KTAccountManager.KTAccountManagerCallbackParams.KTAccountManagerEvent.OnKTError:
			Debug.LogWarning(">>> Login KT Error: " + obj.playError.code  + " des: " + obj.playError.description);
			if(onLoginCallback != null){
				onLoginCallback(0);
				onLoginCallback = null;
			}
			break;
		case KTAccountManager.KTAccountManagerCallbackParams.KTAccountManagerEvent.KTPlayAccountEventStatusChange:
			Debug.Log(">>>>> Account Status Change: " + obj.isLogin);
			if(obj.isLogin){
				if(onLoginCallback != null){
					onLoginCallback(1, obj.statusUser);
					onLoginCallback = null;
				}
			}else{
				if(onLoginCallback != null){
					onLoginCallback(0);
					onLoginCallback = null;
				}
			}
			break;
		}
	}

	/// <summary>
	/// The user argument is supplied only with code 1; codes 0 and 2 leave it null.
	/// </summary>
	public delegate void OnKTLoginHandler(int success, KTUser user = null);
	public OnKTLoginHandler onLoginCallback = null;

	//====================================================================================
	// Deeplink
	//====================================================================================
	public static void SetActivityStatusChangedCallback(OnActivityStatusChangedHandler callback)
	{
		// Replaces any earlier listener and routes the SDK's string callback through
		// OnActivityStatusChanged.
		Instance.onActivityStatusChanged = callback;
		KTPlay.SetActivityStatusChangedCallback(Instance, new KTPlay.Callback(Instance.OnActivityStatusChanged));
	}

	private void OnActivityStatusChanged(string s)
	{
		KTPlay.KTPlayCallbackParams obj = new KTPlay.KTPlayCallbackParams(s);
		switch (obj.KTPlayEventResult)
		{
		case KTPlay.KTPlayCallbackParams.KTPlayEvent.OnKTError:
			Debug.LogWarning(">>> On ActivityStatusChanged: " + obj.playError.code);
			break;
		case KTPlay.KTPlayCallbackParams.KTPlayEvent.OnActivityStatusChanged:
			Debug.Log("Get New ActivityStatus");
			if(onActivityStatusChanged != null){
				onActivityStatusChanged(obj.hasNewActivity);
			}
			// The delegate is cleared after the first status report, so callers must register
			// again to hear the next one. An error event leaves it registered.
			onActivityStatusChanged = null;
			break;
		}
	}
	
	public delegate void OnActivityStatusChangedHandler(bool flag);
	public OnActivityStatusChangedHandler onActivityStatusChanged = null;

	//====================================================================================
	// Login
	//====================================================================================
	private void StartLoginCheck()
	{
		// A repeated login request while polling is already running only logs and does not start a
		// second coroutine.
		if(!isOnLogin){
			isOnLogin = true;
			// Started by name so that StopCoroutine with the same name can end it.
			this.StartCoroutine("OnLoginChecking");
		}else{
			Debug.Log(">>> Already on Login processing!!!");
		}
	}

	private void StopLoginCheck()
	{
		this.StopCoroutine("OnLoginChecking");
		isOnLogin = false;
	}

	/// <summary>
	/// Checks IsLoggedIn every half second with no limit of its own; only StopLoginCheck ends it
	/// early. For example, a login completing at 1.2 seconds is noticed at the 1.5-second check.
	/// </summary>
	IEnumerator OnLoginChecking()
	{
		while(!IsLoggedIn){
			yield return new WaitForSeconds(0.5f);
		}
		// Always true once the loop exits; the profile fetch answers the caller through
		// OnGetUserProfile.
		if(IsLoggedIn){
			KTAccountManager.UserProfile(CurrentUser.userId, this, new KTAccountManager.Callback(OnGetUserProfile));
		}
		
	}

	/// <summary>
	/// A non-null oneUser yields code 1, and an error or null user yields 0. StopLoginCheck runs at
	/// the end in every case, resetting isOnLogin for the next attempt.
	/// </summary>
	private void OnGetUserProfile(string s){
		Debug.Log("Get User Profile: \n" + s);
		KTAccountManager.KTAccountManagerCallbackParams obj = new KTAccountManager.KTAccountManagerCallbackParams(s); 
		Debug.Log(">>>> accountManagerEventResult: " + obj.accountManagerEventResult);
		switch (obj.accountManagerEventResult)
		{
		case KTAccountManager.KTAccountManagerCallbackParams.KTAccountManagerEvent.OnKTError:
			Debug.LogWarning(">>> Login KT Error: " + obj.playError.code  + " des: " + obj.playError.description);
			if(onLoginCallback != null){
				onLoginCallback(0);
				onLoginCallback = null;
			}
			break;
		case KTAccountManager.KTAccountManagerCallbackParams.KTAccountManagerEvent.KTPlayAccountEventUserProfile:
			Debug.Log(">>>>> Get User Account " + obj.oneUser);
			if(obj.oneUser != null){
				if(onLoginCallback != null){
					onLoginCallback(1, obj.oneUser);
					onLoginCallback = null;
				}
			}else{
				if(onLoginCallback != null){
					onLoginCallback(0);
					onLoginCallback = null;
				}
			}
			break;
		}
		StopLoginCheck();
	}

	//====================================================================================
	// KTPlay View
	//====================================================================================
	public static void ShowKTPlayView(){
		KTPlay.Show();
		Debug.Log("======================显示KT用户中心界面=============");
	}
	public static void HideKTPlayView(){
		KTPlay.Dismiss();
		Debug.Log("======================显示KT用户中心界面=============");
	}

	//====================================================================================
	// Deep Link
	//====================================================================================
	public static void SetDeepLink(MonoBehaviour listener, KTPlay.Callback callback)
	{
		KTPlay.SetDeepLinkCallback(listener, callback);
	}

	public static void ShowDeepLinkView()
	{
		KTPlay.ShowInterstitialNotification();
	}

	//====================================================================================
	// Leaderboard
	//====================================================================================
	public static void GetGlobalLeaderboardData(string leaderboardId, int startIndex, int count, OnGetLeaderboardHandler callback)
	{
		Debug.Log ("Unity >>>>>>> GetGlobalLeaderboardData");
		// A second request made before the first is answered overwrites this delegate, so only the
		// latest caller is told.
		Instance.onGetLeaderboard = callback;

		KTPlayLeaderboard.GlobalLeaderboard(leaderboardId, startIndex, count, Instance, new KTPlayLeaderboard.Callback(Instance.OnGetGlobalLeaderboardData));

		// The timeout is armed right after the request; OnGetGlobalLeaderboardData cancels it if
		// the SDK answers first.
		Instance.Invoke("OnGetGlobalLeaderboardData_Timeout", TIME_OUT_DURATION);
		isRequesting = true;
	}

	private void OnGetGlobalLeaderboardData(string s)
	{
		Debug.Log("+++++++++++++  OnGetGlobalLeaderboardData:" + s);
		// Cancelling first keeps the timeout from later reporting false after a real result has
		// been delivered.
		if(IsInvoking("OnGetGlobalLeaderboardData_Timeout")){
			CancelInvoke("OnGetGlobalLeaderboardData_Timeout");
		}

		KTPlayLeaderboard.KTLeaderboardCallbackParams obj = new KTPlayLeaderboard.KTLeaderboardCallbackParams(s);
		// Only the error event returns early; any other event is handled by the paginator check
		// below.
		switch (obj.leaderboardEventResult)
		{
		case KTPlayLeaderboard.KTLeaderboardCallbackParams.KTLeaderboardEvent.OnKTError:
			Debug.LogWarning(">>> Get GlobalLeaderboard Data: " + obj.playError.code + " des: " + obj.playError.description);
			if(onGetLeaderboard != null){
				onGetLeaderboard(false);
				isRequesting = false;
			}
			return;
		}
		
		// A non-null paginator is the sole success test, and the delegate stays assigned after
		// reporting.
		if(onGetLeaderboard != null){
			if(obj.globalLeaderboardPageinator != null){
				Debug.Log(">>>>>>>> Get GlobalLeaderboarde Success: " + onGetLeaderboard);
				onGetLeaderboard(true, obj.globalLeaderboardPageinator);
				isRequesting = false;
			}else{	
				Debug.LogWarning(">>>>>>>>>>>> Get Get GlobalLeaderboarde Fail, globalLeaderboardPageinator is NULL : " + obj.leaderboardEventResult);
				onGetLeaderboard(false);
				isRequesting = false;
			}
		}
	}

	/// <summary>
	/// Reports false only if the delegate is still set, then clears it, so a response arriving
	/// after the timeout finds no delegate and reports nothing.
	/// </summary>
	private void OnGetGlobalLeaderboardData_Timeout()
	{
		if(onGetLeaderboard != null){
			Debug.Log(">>>>>> OnGetGlobalLeaderboardData :: Timeout");
			onGetLeaderboard(false);
			isRequesting = false;
			onGetLeaderboard = null;
		}
	}

	public static void SubmitScore(int score, string leaderboardId, OnReportScoreHandler callback)
	{
		Instance.onReportScore = callback;

		KTPlayLeaderboard.ReportScore(score, leaderboardId, Instance, new KTPlayLeaderboard.Callback(Instance.OnReportScore));
		isRequesting = true;
		// Same timeout pattern as the leaderboard request, cancelled in OnReportScore.
		Instance.Invoke ("OnReportScore_Timeout", TIME_OUT_DURATION);
	}

	private void OnReportScore(string s)
	{
		Debug.Log("::: OnReportScore :::" + s);
		if(IsInvoking("OnReportScore_Timeout")){
			CancelInvoke("OnReportScore_Timeout");
		}

		KTPlayLeaderboard.KTLeaderboardCallbackParams obj = new KTPlayLeaderboard.KTLeaderboardCallbackParams(s);
		switch (obj.leaderboardEventResult)
		{
		case KTPlayLeaderboard.KTLeaderboardCallbackParams.KTLeaderboardEvent.OnKTError:
			Debug.LogWarning(">>> OnReportScore: " + obj.playError.code + " des: " + obj.playError.description);
			if(onReportScore != null){
				onReportScore(false);
				isRequesting = false;
			}
			return;
		}
		
		// Any event other than an error counts as a successful report.
		if(onReportScore != null){
			Debug.Log(">>>>>>>> report Score Success: " + onReportScore);
			onReportScore(true);
			isRequesting = false;
		}
	}

	/// <summary>
	/// Clearing the delegate here means a late SDK response is silently ignored.
	/// </summary>
	private void OnReportScore_Timeout()
	{
		if(onReportScore != null){
			Debug.Log(">>>>>> OnReportScore :: Timeout");
			onReportScore(false);
			onReportScore = null;
			isRequesting = false;
		}
	}

	//====================================================================================
	// Notification
	//====================================================================================
	public static void ShowInterstitialNotification()
	{
		KTPlay.ShowInterstitialNotification();
	}


	public static void SetNofificationEnabled(bool isEnabled)
	{
		KTPlay.SetNotificationEnabled(isEnabled);
	}

	public static void SetDeepLinkCallback(OnDeepLinkHandler callback)
	{
		Instance.onDeepLink = callback;
		KTPlay.SetDeepLinkCallback(Instance, new KTPlay.Callback(Instance.OnDeepLink));
	}

	/// <summary>
	/// No timeout applies, and the delegate is kept, so every deep link is reported to it with
	/// linkScheme as the URL.
	/// </summary>
	private void OnDeepLink(string s)
	{
		KTPlay.KTPlayCallbackParams obj = new KTPlay.KTPlayCallbackParams(s);
		switch (obj.KTPlayEventResult)
		{
			
		case KTPlay.KTPlayCallbackParams.KTPlayEvent.OnKTError:
			Debug.LogWarning(">>> On Get DeepLink Error: " + obj.playError.code);
			if(onDeepLink != null){
				onDeepLink(false);				
			}
			return;
		}
		
		if(onDeepLink != null){
			onDeepLink(true, obj.linkScheme);			
		}
		

	}

	/// <summary>
	/// The paginator is supplied only when success is true; failures leave it null.
	/// </summary>
	public delegate void OnGetLeaderboardHandler(bool success, KTPlayLeaderboard.KTLeaderboardPaginator paginator = null);
	public OnGetLeaderboardHandler onGetLeaderboard = null;

	public delegate void OnReportScoreHandler(bool success);
	public OnReportScoreHandler onReportScore = null;

	public delegate void OnDeepLinkHandler(bool success, string deepLinkUrl = null);
	public OnDeepLinkHandler onDeepLink = null;
}
