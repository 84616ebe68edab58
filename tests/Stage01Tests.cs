/*
 * Plays Stage01 from its tutorial to the clear screen. It checks that stage objects refuse taps
 * until the tutorial ends, and that an arrival text plays only on the first visit to a room.
 * Started gives a Play that is already past the tutorial and its start text. The caller owns that
 * Play and must dispose it, as the using blocks do.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Stage01Tests
{
	/// <summary>Stage01 after the tutorial, with the start text closed.</summary>
	public static Play Started()
	{
		var play = new Play("Stage01");
		// The tutorial needs チュートリアル開始, three 説明の次へ pages and a closing tap, in this order. Only
		// after that does the stage take taps.
		play.Taps("チュートリアル開始", "説明の次へ", "説明の次へ", "説明の次へ", "テキストを閉じる");
		return play;
	}

	[Fact]
	public void FromTheTutorialToTheClearScreen()
	{
		using (var play = new Play("Stage01"))
		{
			Assert.Equal(new[] { "メニュー", "チュートリアル開始" }, play.Tappable);
			play.Taps("チュートリアル開始", "説明の次へ", "説明の次へ", "説明の次へ");
			Assert.Equal("ステージ開始イベント（1行目）", play.Text);
			play.Tap("テキストを閉じる");

			// Two steps right reach a room whose arrival text must be closed, and the third step
			// right reaches 自宅のおかあちゃんの部屋.
			play.Taps("右", "右", "テキストを閉じる", "右");
			Assert.Equal("自宅のおかあちゃんの部屋", StageGroup.Instance.Location);
			Assert.Equal("おかあちゃんの部屋についたとき（1行目）", play.Text);
			play.Taps("テキストを閉じる", "窓");
			Assert.Equal("ステージクリア（1行目）", play.Text);
			// Once 窓 has given the clear, it no longer takes taps.
			Assert.DoesNotContain("窓", play.Tappable);
			play.Tap("テキストを閉じる");

			Assert.Equal(new[] { "クリアボタン" }, play.Tappable);
			Assert.Equal("1", Play.Find("クリアステージ番号").GetComponent<UILabel>().text);
			Assert.Equal(1, Play.Pref("ステージ1_クリア"));
			Assert.Equal(1, Play.Pref("ステージ2_解放"));
			play.Tap("クリアボタン");
			Assert.Contains("次のステージへ", play.Tappable);
			play.Tap("ステージセレクト");
			Assert.Equal("StageSelect", play.Scene);
		}
	}

	[Fact]
	public void TheStageTakesNoTapsUntilTheTutorialEnds()
	{
		using (var play = new Play("Stage01"))
		{
			// Game.Tap returns a reason string instead of null when something else catches the
			// tap. Before the tutorial that catcher is ObjColl.
			Assert.Equal("the tap landed on ObjColl", play.Game.Tap("テレビ"));
			play.Taps("チュートリアル開始", "説明の次へ");
			// While the tutorial pages show, 説明の次へ is the only tappable object.
			Assert.Equal(new[] { "説明の次へ" }, play.Tappable);
			play.Taps("説明の次へ", "説明の次へ", "テキストを閉じる", "テレビ");
			Assert.Equal("居間のテレビタップ（1行目）", play.Text);
		}
	}

	[Fact]
	public void ArrivalTextsPlayOnceAndTheEntranceDoorStaysShutBeforeStage6()
	{
		using (var play = Started())
		{
			play.Taps("右", "右");
			Assert.Equal("自宅の玄関", StageGroup.Instance.Location);
			Assert.Equal("玄関についたとき（1行目）", play.Text);
			// Going left and back right does not replay the arrival text, so Text stays null.
			play.Taps("テキストを閉じる", "左", "右");
			Assert.Null(play.Text);
			play.Tap("玄関のドア");
			Assert.Equal("玄関タップ（1行目）", play.Text);
			// Before stage 6 the door only gives its text, and closing it leaves the player where
			// they were.
			play.Tap("テキストを閉じる");
			Assert.Equal("自宅の玄関", StageGroup.Instance.Location);
		}
	}
}
