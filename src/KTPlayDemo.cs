/*
 * Immediate-mode test panel for KTLiteManager. When KTPlay is enabled it shows buttons for the
 * KTPlay view, login, logout, leaderboard fetch, score submission and notification control. It
 * writes each asynchronous result into infoText, which the final label shows on the next repaint.
 */
using UnityEngine;

public class KTPlayDemo : MonoBehaviour {
	private string infoText = string.Empty;
	/// <summary>
	/// The same fixed id is used both for fetching and for submitting scores.
	/// </summary>
	private string leaderboardId = "015";

	void OnGUI()
	{
		int xLimit = 180;
		int yLimit = 60;
		string debugText = string.Empty;
		GUILayout.Space(20);
		// When KTPlay is disabled, only the status label is drawn and no buttons appear.
		if(!KTLiteManager.IsEnabled){
			debugText = "KTPlay is set OFF!!!";
			Debug.Log(debugText);
			infoText = debugText;
			GUILayout.Label(infoText);
			return;
		}

		if (GUILayout.Button("ShowKTView", GUILayout.Width(xLimit), GUILayout.Height(yLimit)))
		{
			KTLiteManager.ShowKTPlay();
		}
		
		if (GUILayout.Button("ShowLoginView", GUILayout.Width(xLimit), GUILayout.Height(yLimit)))
		{
			Debug.Log(">>>>>>>>> ShowLoginView");
			UserLogin();
		}
		
		if (GUILayout.Button("Logout", GUILayout.Width(xLimit), GUILayout.Height(yLimit)))
		{
			Debug.Log(">>>>>>>>> Logout");
			KTLiteManager.Logout();
		}
		
		if (GUILayout.Button("GetLeaderBoard", GUILayout.Width(xLimit), GUILayout.Height(yLimit)))
		{
			Debug.Log(">>>>>>>>> GetLeaderboardData");
			GetLeaderboardData();
		}
		
		if (GUILayout.Button("SubmitScore", GUILayout.Width(xLimit), GUILayout.Height(yLimit)))
		{
			SubmitScore();
		}
		
		if (GUILayout.Button("Open Notification", GUILayout.Width(xLimit), GUILayout.Height(yLimit)))
		{
			KTLiteManager.SetNofificationEnabled(true);
			Debug.Log(">>>>>>>>> Open Notification");
		}
		
		if (GUILayout.Button("Close Notification", GUILayout.Width(xLimit), GUILayout.Height(yLimit)))
		{
			KTLiteManager.SetNofificationEnabled(false);
			Debug.Log(">>>>>>>>> Close Notification");
		}
		
		if (GUILayout.Button("Show Interstitial Notification", GUILayout.Width(xLimit), GUILayout.Height(yLimit)))
		{
			KTLiteManager.ShowInterstitialNotification();
			Debug.Log(">>>>>>>>> Show Interstitial Notification");
		}
		
		GUILayout.Label(infoText);
	}
	
	/// <summary>
	/// user login
	/// </summary>
	void UserLogin()
	{

		// Skips opening the login view when an account is already logged in.
		if (KTLiteManager.IsLoggedIn) {
			Debug.Log(">>>>>>>>>>>>>>> User has already loggedin!");
			return;
		} 
		KTLiteManager.ShowLoginView(new KTLiteManager.OnKTLoginHandler(OnKTLoginCallBack));
		
	}

	/// <summary>
	/// A code of 2 for cancellation matches neither branch, so infoText keeps its previous text.
	/// </summary>
	void OnKTLoginCallBack(int success, KTUser user = null){
		if(success == 1){
			Debug.Log("User Login Success !!!");
			Debug.Log("User Id: " + user.userId);
			Debug.Log ("User Score: " + user.score);
			infoText = "User Login Success : "  + user.userId;
		}else if(success == 0){
			Debug.Log("User Login Error !!!");
			infoText = "User Login Error !!!";
		}
	}

	void GetLeaderboardData()
	{
		if(!KTLiteManager.IsLoggedIn){
			// Opens login instead of fetching, and the fetch is not retried after login, so the
			// button must be pressed again.
			KTLiteManager.ShowLoginView(new KTLiteManager.OnKTLoginHandler(OnKTLoginCallBack));
			Debug.LogWarning(">>>>> Didn't Login, Show LoginView!!!");
			return;
		}

		int startIndex = 0;
		// Requests 20 entries starting at index 0.
		int count = 20;
		KTLiteManager.GetGlobalLeaderboardData(leaderboardId, startIndex, count, new KTLiteManager.OnGetLeaderboardHandler(OnGetGlobalLeaderboard));
	}
	
	void SubmitScore()
	{
		Debug.Log(">>>>>>> Unity SubmitScore!!");
		// A fixed test score is submitted on each press.
		int score = 500;
		KTLiteManager.SubmitScore(score, leaderboardId, new KTLiteManager.OnReportScoreHandler(OnReportScore));
	}
	
	void OnGetGlobalLeaderboard(bool success, KTPlayLeaderboard.KTLeaderboardPaginator paginator)
	{
		Debug.Log("...................OnGetGlobalLeaderboard: " + success);
		Debug.Log(">>>>>paginator: " + paginator);
		if(success)
		{
			// KTLiteManager reports true only with a non-null paginator, so these reads happen
			// only when one exists.
			double myRank = paginator.myRank;
			string myScore = paginator.myScore;
			string leaderboardName = paginator.leaderboardName;
			infoText = string.Empty;
			infoText += "Rank: " + myRank + "\n";
			infoText += "Score: " + myScore + "\n";
			infoText += "Name: " + leaderboardName + "\n";
			
			Debug.Log(infoText);
			
			Debug.Log("-----------------------------------");
			for(int i = 0, l = paginator.items.Count; i < l; i++)
			{
				// Entries are cast with as, so any item that is not a KTUser is skipped instead of
				// throwing.
				KTUser user = paginator.items[i] as KTUser;
				if(user != null)
				{
					Debug.Log("[" + i + "] User: " + user.nickname);
					Debug.Log("Head: " + user.headerUrl);
				}
			}
			Debug.Log("-----------------------------------");
		}
		else
		{
			Debug.LogWarning(">>>>>>>>>>>>>>> GetGlobalLeaderboard Fail!");
		}
	}
	
	/// <summary>
	/// Each result replaces infoText, so only the latest outcome is shown.
	/// </summary>
	void OnReportScore(bool success)
	{
		Debug.LogWarning(">>>>>>>>>>>>>>> OnReportScore: " + success);
		if(success)
		{
			infoText = "ReportScore success!!!!";
			Debug.Log(infoText);
		}
		else
		{
			infoText = "ReportScore Fail!!!";
			Debug.Log(infoText);
		}
	}
}
