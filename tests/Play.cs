using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game in the host with a fresh data folder and plays it through typed commands, as
/// a player would.
/// </summary>
public abstract class Play : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "logo-quiz-test-" + Guid.NewGuid().ToString("N"));
	protected Host host;
	protected string screen;

	protected Play()
	{
		typeof(MultiplayerListener).GetField("sInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		UnityPurchasing.SetTestPaid(false);
		Restart();
	}

	/// <summary>Quits and starts the app again on the same saved data, up to the main menu.</summary>
	protected void Restart()
	{
		host = new Host(dataPath);
		Run("wait 2");
	}

	protected string Run(params string[] commands)
	{
		foreach (string command in commands) screen = host.Run(command);
		Assert.Empty(Engine.Errors);
		return screen;
	}

	/// <summary>The screen shows this line ("Name: text" or "Name: [sprite]").</summary>
	protected bool Shows(string line) { return screen.Split('\n').Contains(line); }

	protected void AssertShows(params string[] lines)
	{
		foreach (string line in lines) Assert.True(Shows(line), "Missing '" + line + "' in\n" + screen);
	}

	protected bool Logged(string line) { return Engine.Log.Contains(line); }

	/// <summary>From the main menu into logo N of level L.</summary>
	protected void OpenLogo(int level, int logo)
	{
		Run("tap Play", "wait 1", "tap Start " + level, "wait 1", "tap Logo " + logo, "wait 1");
	}

	/// <summary>Taps the tiles that spell the word into the empty slots.</summary>
	protected void Spell(string word)
	{
		foreach (char letter in word)
		{
			string tile = screen.Split('\n').First(l => l.StartsWith("Tile ") && l.EndsWith(": [" + letter + "]"));
			Run("tap " + tile.Substring(0, tile.IndexOf(':')));
		}
	}

	public void Dispose()
	{
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}
}
