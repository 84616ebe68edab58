/*
 * Checks the stage select screen. A fresh run stores 1 under ステージ1_解放 and opens only Stage01. With
 * stage 1 cleared, Stage02 opens and Stage01 shows its flower. Locked stages are shown but refuse
 * taps.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class StageSelectTests
{
	[Fact]
	public void OnTheFirstRunOnlyStage01IsOpenAndItLoads()
	{
		using (var play = new Play("StageSelect"))
		{
			Assert.Equal(new[] { "タイトルへ", "Stage01" }, play.Tappable);
			// All 25 stage buttons are shown, although only Stage01 takes taps.
			Assert.Equal(25, Enumerable.Range(1, 25).Count(i => Play.Shown("Stage" + i.ToString("d2"))));
			Assert.Equal(1, Play.Pref("ステージ1_解放"));
			play.Tap("Stage01");
			Assert.Equal("Stage01", play.Scene);
		}
	}

	[Fact]
	public void AfterStage1IsClearedStage02OpensAndStage01ShowsItsFlower()
	{
		var cleared = new Dictionary<string, int> { { "ステージ1_解放", 1 }, { "ステージ1_クリア", 1 }, { "ステージ2_解放", 1 } };
		using (var play = new Play("StageSelect", cleared))
		{
			Assert.Equal(new[] { "タイトルへ", "Stage01", "Stage02" }, play.Tappable);
			// A cleared stage shows its 花 child, and a locked one shows its グレー child.
			Assert.True(Play.Find("Stage01").transform.Cast<UnityEngine.Transform>().Single(t => t.name == "花").gameObject.activeSelf);
			Assert.True(Play.Find("Stage03").transform.Cast<UnityEngine.Transform>().Single(t => t.name == "グレー").gameObject.activeSelf);
			// A locked stage returns a reason string and the scene does not change.
			Assert.Equal("Stage03 does not take taps", play.Game.Tap("Stage03"));
			Assert.Equal("StageSelect", play.Scene);
			play.Tap("タイトルへ");
			Assert.Equal("Title", play.Scene);
		}
	}
}
