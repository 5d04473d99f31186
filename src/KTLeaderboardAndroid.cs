#if UNITY_ANDROID
using UnityEngine;

public class KTLeaderboardAndroid : MonoBehaviour
{
	public delegate void Callback(string s);

    public static void GlobalLeaderboard(string leaderboardId, int startIndex, int count, MonoBehaviour obj, KTPlayLeaderboard.Callback callbackMethod)
	{
        if (obj != null && callbackMethod != null)
        {
            GameObject goProxy = obj.gameObject;
            if (goProxy != null && callbackMethod != null)
            {   
                string callback = callbackMethod.Method.Name;             
				if(callback != null)
				{
                    KTPlayAndroid.joKTPlayAdapter.CallStatic("globalLeaderboard", 
                                                            leaderboardId,
                                                           startIndex, 
					                                       count, 
					                                       goProxy.name, 
					                                       callback);
				}
            }  
        }	
	}

    public static void ReportScore(long score, string leaderboardId, MonoBehaviour obj, KTPlayLeaderboard.Callback callbackMethod)
	{
		if(obj != null && callbackMethod != null)
		{
			GameObject goProxy = obj.gameObject;
			if(goProxy != null && callbackMethod != null)
			{
				string callback = callbackMethod.Method.Name;
				if(callback != null)
				{
                    KTPlayAndroid.joKTPlayAdapter.CallStatic("reportScore", 
                                                            score,
                                                            leaderboardId,
					                                        goProxy.name, 
					                                        callback);
				}
			}
		} 
	}
}
#endif
