// The host's side of the engine: starts a run of the game at a scene, takes the player's commands
// (tap, drag, type, wait, pause, resume), runs the game on simulated time until nothing timed is
// pending, and says what the player sees.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace GameHost
{
	public class Game
	{
		/// <summary>At most this much game time runs after one command.</summary>
		public const float MaxSettle = 30f;

		/// <summary>A new run of the game (PlayerPrefs read again from GAME_PREFS), started at the scene.</summary>
		public Game(string scene = "Title")
		{
			Engine.Reset();
			Session.AllDelete();
			// A run started past Title has been through Title's opening, as every run of the app begins there.
			if (scene != "Title") Session.SetBoolean("オープニング", true);
			Scenes.Reset();
			Engine.SceneBuilder = Scenes.Build;
			Engine.LoadScene(scene);
			Settle();
		}

		/// <summary>Runs frames until no wait, tween, fade or load has been pending for a few frames in a row.</summary>
		public void Settle()
		{
			float limit = Time.time + MaxSettle;
			for (int idle = 0; idle < 10 && Time.time < limit; )
			{
				Engine.WaitForNetwork(50);
				Engine.Frame();
				idle = Busy() ? 0 : idle + 1;
			}
		}

		static bool Busy()
		{
			return Engine.HasTimedWork || UnityEngine.Object.FindObjectsOfType<UITweener>().Any(t => t.enabled);
		}

		/// <summary>Runs one typed command and returns what it says, if anything.</summary>
		public string Command(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return null;
			switch (words[0])
			{
				case "tap":
					if (words.Length < 2) return "usage: tap NAME";
					return Tap(string.Join(" ", words.Skip(1)));
				case "drag":
					if (words.Length < 3) return "usage: drag NAME TO";
					return Drag(words[1], words[2]);
				case "type":
					if (words.Length < 3) return "usage: type NAME TEXT";
					return Type(words[1], words[2]);
				case "wait":
					float seconds;
					if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "usage: wait SECONDS";
					Engine.Run(seconds);
					Settle();
					return null;
				case "pause":
					Engine.Pause(true);
					return null;
				case "resume":
					Engine.Pause(false);
					Settle();
					return null;
				default:
					return "commands: tap NAME, drag NAME TO, type NAME TEXT, wait SECONDS, pause, resume, quit";
			}
		}

		/// <summary>The shown object of that name, the one a tap reaches first.</summary>
		static GameObject Shown(string name)
		{
			List<GameObject> found = Engine.Find(name).Where(g => g.activeInHierarchy).ToList();
			return found.FirstOrDefault(g => Engine.Tappable().Contains(g)) ?? found.FirstOrDefault();
		}

		public string Tap(string name)
		{
			GameObject go = Shown(name);
			if (go == null) return "nothing called " + name + " is shown";
			GameObject hit = Engine.Tap(go);
			Settle();
			return hit == go ? null : (hit == null ? name + " does not take taps" : "the tap landed on " + hit.name);
		}

		public string Drag(string from, string to)
		{
			GameObject a = Shown(from), b = Shown(to);
			if (a == null || b == null) return "nothing called " + (a == null ? from : to) + " is shown";
			Engine.Drag(a, b);
			Settle();
			return null;
		}

		public string Type(string name, string text)
		{
			GameObject go = Shown(name);
			UIInput input = go != null ? go.GetComponent<UIInput>() : null;
			if (input == null) return "no input field called " + name + " is shown";
			input.value = text;
			input.Submit();
			Settle();
			return null;
		}

		//==============================
		// What the player sees
		//==============================

		/// <summary>The names a tap reaches now, blockers left out.</summary>
		public static List<string> TappableNames()
		{
			return Engine.Tappable()
				.Where(g => g.GetComponent<UIButton>() != null || g.GetComponent<UIInput>() != null)
				.Where(g => g.GetComponent<ItemBox>() == null || !g.GetComponent<ItemBox>().IsEmpty)
				.Select(g => g.name).ToList();
		}

		/// <summary>What the game has put on the screen: the open close-up's sprite names and label texts, the page that shows, the ticket count.</summary>
		static List<string> Shows()
		{
			var shown = new List<string>();
			if (UpScreenGroup.Instance != null && UpScreenGroup.Instance.IsUpScreen)
			{
				Transform up = UpScreenGroup.Instance.transform.Cast<Transform>().First(t => t.gameObject.activeSelf && t.name == UpScreenGroup.Instance.NowUpScreenName);
				shown.AddRange(up.GetComponentsInChildren<UIWidget>().Select(w => (w as UISprite)?.spriteName ?? (w as UILabel)?.text).Where(v => v != null));
			}
			shown.AddRange(UnityEngine.Object.FindObjectsOfType<Build.Page>().Select(p => p.name));
			GameObject tickets = Engine.Find("抽選券の枚数").FirstOrDefault(g => g.activeInHierarchy);
			if (tickets != null) shown.Add("抽選券の枚数 " + tickets.GetComponent<UILabel>().text);
			return shown;
		}

		public string View()
		{
			var sb = new StringBuilder();
			sb.Append("== ").Append(Application.loadedLevelName);
			if (StageGroup.Instance != null && StageGroup.Instance.Location != null) sb.Append(" | ").Append(StageGroup.Instance.Location);
			sb.AppendLine();
			if (TextWindow.Instance != null && TextWindow.Instance.IsActive) sb.Append("text: ").AppendLine(TextWindow.Instance.TextLabel);
			if (UpScreenGroup.Instance != null && UpScreenGroup.Instance.IsUpScreen) sb.Append("close-up: ").AppendLine(UpScreenGroup.Instance.NowUpScreenName);
			BlueBird bird = UnityEngine.Object.FindObjectsOfType<BlueBird>().FirstOrDefault();
			if (bird != null && bird.GetComponent<Renderer>().enabled) sb.Append("bird: ").AppendLine(bird.transform.parent.name);
			List<string> shown = Shows();
			if (shown.Count > 0) sb.Append("shows: ").AppendLine(string.Join(", ", shown));
			if (ItemManager.Instance != null)
			{
				IEnumerable<string> items = UnityEngine.Object.FindObjectsOfType<ItemBox>().Where(b => !b.IsEmpty)
					.Select(b => b.name + "=" + b.ItemName + (b.IsActiveFrame ? "*" : ""));
				sb.Append("items: ").AppendLine(string.Join(", ", items));
			}
			sb.Append("tap: ").Append(string.Join(", ", TappableNames()));
			return sb.ToString();
		}
	}
}
