using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a new scene built as the start builds it, with the log captured.
/// </summary>
public abstract class SceneTest : IDisposable
{
	private readonly StringWriter log = new StringWriter();
	private readonly List<string> settings = new List<string>();

	protected SceneTest()
	{
		Console.SetOut(log);
		Engine.Unload();
		Player.BuildScene();
	}

	protected string Log => log.ToString();

	protected void Set(string setting, string value)
	{
		settings.Add(setting);
		Environment.SetEnvironmentVariable(setting, value);
	}

	/// <summary>What the player types at the next views.</summary>
	protected static void Type(params string[] lines) => Console.SetIn(new StringReader(string.Join("\n", lines) + "\n"));

	public void Dispose()
	{
		settings.ForEach(s => Environment.SetEnvironmentVariable(s, null));
		com.valdedor.Yodo1Manager.Yodo1Manager.paid.Clear();
		KTAccountManager.logout();
	}
}
