/*
 * xUnit tests drive the Title scene through a Play harness, tapping labelled objects and checking
 * what is shown, the current scene and stored prefs. AtTitleBody returns a Play already past the
 * three opening pages and the package-closing tap, so most tests begin at the title menu; each
 * test disposes its Play with using.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void FirstRunOpeningAdvancesOnePageAtATimeIntoTheTitle()
	{
		using (var play = new Play("Title"))
		{
			// With no "オープニング" pref, the only tappable object is 次へ, so there is no skip on a
			// first run.
			Assert.Equal(new[] { "次へ" }, play.Tappable);
			play.Tap("次へ");
			Assert.False(Play.Shown("オープニング1"));
			Assert.True(Play.Shown("オープニング2"));
			Assert.False(Play.Shown("おしまい"));
			play.Tap("次へ");
			Assert.True(Play.Shown("オープニング3"));
			Assert.True(Play.Shown("おしまい"));
			play.Tap("次へ");
			Assert.True(Play.Shown("TitleBody"));
			Assert.False(Play.Shown("Opening"));
			// Finishing the opening stores 1 under "オープニング", the value the later-run test seeds to
			// get スキップ.
			Assert.Equal(1, Play.Pref("オープニング"));
		}
	}

	[Fact]
	public void LaterRunShowsSkipWhichSkipsTheOpening()
	{
		using (var play = new Play("Title", new Dictionary<string, int> { { "オープニング", 1 } }))
		{
			Assert.Contains("スキップ", play.Tappable);
			play.Tap("スキップ");
			play.Tap("パッケージを閉じる");
			Assert.Equal(new[] { "スタート", "ステージセレクト", "コレクション", "レビュー", "ぼくの耳" }, play.Tappable);
		}
	}

	static Play AtTitleBody(Dictionary<string, int> ints = null, Dictionary<string, string> strings = null)
	{
		var play = new Play("Title", ints, strings);
		// Three 次へ taps cover the three opening pages, then パッケージを閉じる reveals the title menu.
		play.Taps("次へ", "次へ", "次へ", "パッケージを閉じる");
		return play;
	}

	[Fact]
	public void StartLoadsStage01AndTheLoadingLabelGoesWhenItShows()
	{
		using (var play = AtTitleBody())
		{
			play.Game.Tap("スタート");
			Assert.Equal("Stage01", play.Scene);
			Assert.False(Play.Shown("NowLoading"));
			Assert.Contains("チュートリアル開始", play.Tappable);
		}
	}

	[Fact]
	public void StageSelectAndCollectionOpenTheirScenesAndCollectionClearsTheNewMark()
	{
		using (var play = AtTitleBody(new Dictionary<string, int> { { "コレクション追加", 1 } }))
		{
			Assert.True(Play.Shown("NEW"));
			play.Tap("コレクション");
			Assert.Equal("Collection", play.Scene);
			// Opening the collection resets the "コレクション追加" count from 1 to 0, which drives the NEW
			// mark.
			Assert.Equal(0, Play.Pref("コレクション追加"));
			play.Taps("タイトルへ", "ステージセレクト");
			Assert.Equal("StageSelect", play.Scene);
		}
	}

	[Fact]
	public void ReviewOpensTheStoredReviewAddress()
	{
		using (var play = AtTitleBody(strings: new Dictionary<string, string> { { "reviewurl", "https://store.example/review" } }))
		{
			play.Tap("レビュー");
			Assert.Contains("OpenURL: https://store.example/review", Engine.Printed);
		}
	}

	[Fact]
	public void TheBoysEarMakesHimJumpOnceUntilTheJumpEnds()
	{
		using (var play = AtTitleBody())
		{
			GameObject ear = Play.Find("ぼくの耳");
			Animator boy = Play.Find("ぼく").GetComponent<Animator>();
			Engine.Tap(ear);
			Assert.True(boy.GetBool("ジャンプ"));
			// A second tap during the jump returns null, so the ear takes no tap until the jump
			// ends.
			Assert.Null(Engine.Tap(ear));
			Engine.Run(0.5f);
			Assert.True(boy.GetBool("ジャンプ"));
			// After 0.5 seconds the jump flag is still set; only after Settle is it cleared and
			// the ear tappable again.
			play.Game.Settle();
			Assert.False(boy.GetBool("ジャンプ"));
			Assert.Contains("ぼくの耳", play.Tappable);
		}
	}
}
