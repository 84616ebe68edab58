// A run of the game for a test: its own PlayerPrefs file (seeded with the given values), the host's
// Game started at a scene, and short ways to tap and to read what the player sees.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using GameHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
	public readonly Game Game;

	public Play(string scene, Dictionary<string, int> ints = null, Dictionary<string, string> strings = null, int seed = 1)
	{
		File.WriteAllText(prefs, JsonSerializer.Serialize(new
		{
			ints = ints ?? new Dictionary<string, int>(),
			floats = new Dictionary<string, float>(),
			strings = strings ?? new Dictionary<string, string>()
		}));
		Environment.SetEnvironmentVariable("GAME_PREFS", prefs);
		Engine.Output = line => { };
		Engine.LogOutput = line => { };
		UnityEngine.Random.seed = seed;
		Game = new Game(scene);
	}

	/// <summary>Taps and settles; the aimed object must take the tap.</summary>
	public void Tap(string name)
	{
		string said = Game.Tap(name);
		Assert.True(said == null, said);
	}

	public void Taps(params string[] names)
	{
		foreach (string name in names) Tap(name);
	}

	/// <summary>Reads the text shown to its last line and closes it; returns its last line.</summary>
	public string Read()
	{
		while (Shown("次の行")) Tap("次の行");
		string last = Text;
		Tap("テキストを閉じる");
		return last;
	}

	/// <summary>The clear screen shows, the stage is cleared and the next one opened.</summary>
	public void AssertCleared(int stage)
	{
		Assert.Equal(new[] { "クリアボタン" }, Tappable);
		Assert.Equal(1, Pref("ステージ" + stage + "_クリア"));
		Assert.Equal(1, Pref("ステージ" + (stage + 1) + "_解放"));
	}

	public List<string> Tappable { get { return Game.TappableNames(); } }

	public string Scene { get { return Application.loadedLevelName; } }

	public string Text { get { return TextWindow.Instance != null && TextWindow.Instance.IsActive ? TextWindow.Instance.TextLabel : null; } }

	public static GameObject Find(string name) { return Engine.Find(name).First(); }

	public static bool Shown(string name) { return Engine.Find(name).Any(g => g.activeInHierarchy); }

	public static int Pref(string key) { return PlayerPrefs.GetInt(key, 0); }

	/// <summary>Ends the run; a handler or coroutine that threw during the play fails the test.</summary>
	public void Dispose()
	{
		string[] errors = Engine.Errors.ToArray();
		try { Engine.Reset(); }
		finally { File.Delete(prefs); }
		Assert.True(errors.Length == 0, string.Join("\n", errors));
	}
}
