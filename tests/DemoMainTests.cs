/*
 * Drives the demo scene's buttons and checks the log line each one prints, reaching each failure
 * path either through an environment setting or by blanking a private field with reflection.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class DemoMainTests : SceneTest
{
	private void Press(string button)
	{
		Engine.Click(button);
		Engine.Frame();
		Engine.Frame();
	}

	[Fact]
	public void VideoAdReportsItsResult()
	{
		Press("[3] Show Feeds");
		Assert.Contains("Video Ads is Over, and Success", Log);
		Set("ADS_VIDEO_AVAILABLE", "false");
		Press("[3] Show Feeds");
		Assert.Contains("Can't find Video to play!!!", Log);
	}

	[Fact]
	public void ShareReportsItsResult()
	{
		Press("[4] SNS Share");
		Assert.Contains("SNS Share Success!!!", Log);
		DemoMain demo = GameObject.Find("DemoMain").GetComponent<DemoMain>();
		// Blanking shareMessage is how the share failure is reached; GetField returns null if the
		// name ever differs, and SetValue then throws.
		typeof(DemoMain).GetField("shareMessage", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(demo, string.Empty);
		Press("[4] SNS Share");
		Assert.Contains("SNS Share Fail !!!", Log);
	}
}
