/*
 * Tests the KTPlay lite wrapper in the shared scene: views read the player's answers from text
 * queued by Type, and callbacks append to heard so their order and content can be compared.
 * Sign-in and sign-out, leaderboard ranking, failures while signed out or with the service off,
 * deep links and activity status are covered.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class KTPlayTests : SceneTest
{
	private readonly List<string> heard = new List<string>();

	private void SignIn(string name)
	{
		Type(name);
		// user?.userId gives an empty part when user is null, as after a cancelled sign-in, which
		// yields "2 ".
		KTLiteManager.ShowLoginView((success, user) => heard.Add(success + " " + user?.userId));
		Engine.Frame();
	}

	private void Submit(int score, string board)
	{
		KTLiteManager.SubmitScore(score, board, success => heard.Add("report " + success));
		Engine.Frame();
	}

	/// <summary>
	/// The callback formats rank, own score and nickname:score pairs in page order, or "fetch
	/// False" on failure.
	/// </summary>
	private void Fetch(string board) => KTLiteManager.GetGlobalLeaderboardData(board, 0, 20, (success, page) =>
		heard.Add(success ? page.myRank + " " + page.myScore + " " + string.Join(",", page.items.ConvertAll(u => u.nickname + ":" + u.score)) : "fetch False"));

	[Fact]
	public void SignInTakesATypedNameAndAnEmptyLineCancels()
	{
		SignIn("alice");
		Assert.Equal(new[] { "1 alice" }, heard);
		Assert.True(KTLiteManager.IsLoggedIn);

		KTLiteManager.Logout();
		Engine.Frame();
		Assert.Contains("Account Status Change: False", Log);
		SignIn(string.Empty);
		Assert.Equal(new[] { "1 alice", "2 " }, heard);
		Assert.False(KTLiteManager.IsLoggedIn);
	}

	[Fact]
	public void LeaderboardRanksBestScoresAndGivesThePlayersOwn()
	{
		SignIn("alice");
		Submit(300, "ranks");
		Submit(100, "ranks");
		KTLiteManager.Logout();
		SignIn("bob");
		Submit(500, "ranks");
		KTLiteManager.Logout();
		SignIn("alice");
		Fetch("ranks");
		Engine.Frame();
		// Only alice's best score of 300 counts, and bob's 500 ranks above it, so alice is second.
		Assert.Equal("2 300 bob:500,alice:300", heard[^1]);
		Assert.DoesNotContain("report False", heard);
	}

	[Fact]
	public void FetchAndSubmitFailWhileSignedOut()
	{
		Fetch("out");
		Submit(10, "out");
		Assert.Equal(new[] { "fetch False", "report False" }, heard);
	}

	[Fact]
	public void WithKTPlayOffAFetchFailsByItsTimeout()
	{
		Set("KTPLAY_ENABLED", "false");
		SignIn("alice");
		Fetch("off");
		// With KTPLAY_ENABLED false the fetch gets no answer and fails only on a timeout that
		// falls between 4.5 and 5.5 seconds.
		Engine.Run(4.5f);
		Assert.Empty(heard);
		Engine.Run(1f);
		Assert.Equal(new[] { "fetch False" }, heard);
	}

	[Fact]
	public void ADeepLinkTypedInTheNoticeViewIsFollowed()
	{
		KTLiteManager.SetDeepLinkCallback((success, url) => heard.Add(success + " " + url));
		Type("game://level/3");
		KTLiteManager.ShowInterstitialNotification();
		Engine.Frame();
		Assert.Equal(new[] { "True game://level/3" }, heard);
	}

	[Fact]
	public void ActivityStatusIsToldOnce()
	{
		SignIn("alice");
		KTLiteManager.SetActivityStatusChangedCallback(flag => heard.Add("activity " + flag));
		Submit(10, "activity");
		KTLiteManager.ShowKTPlayView();
		Engine.Frame();
		// The activity callback is heard once, after the view is shown.
		Assert.Equal(new[] { "1 alice", "report True", "activity True" }, heard);
	}
}
