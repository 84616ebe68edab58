using System.Linq;
using Xunit;

/// <summary>
/// Solves Stage24. The mother's errand and the shop visits lead to the word lock. Nine ending pages
/// then load Stage25 with the clear and unlock prefs written.
/// </summary>
public class Stage24Tests
{
	[Fact]
	public void FromMothersErrandThroughTheWordLockAndTheEndingToStage25()
	{
		using (var play = new Play("Stage24"))
		{
			play.Taps("テキストを閉じる", "右", "右", "玄関のドア");
			Assert.Equal("話しかけず外にでる（1行目）", play.Read());
			play.Taps("右", "おかあちゃん");
			play.Read();
			play.Taps("左", "玄関のドア", "左", "薬屋さん");
			play.Read();
			// After its text, 薬屋さん is hidden.
			Assert.False(Play.Shown("薬屋さん"));
			play.Taps("右", "右", "八百屋さん");
			play.Read();
			play.Taps("左", "鍵ホルダー");
			play.Read();
			play.Tap("テンキー");
			play.Read();
			// Type returns null for both words, so the input takes them and only OK judges them.
			Assert.Null(play.Game.Type("LockPanelInput", "きたない"));
			play.Tap("OK");
			Assert.Equal("テンキー不正解（1行目）", play.Read());
			Assert.Null(play.Game.Type("LockPanelInput", "キレイ"));
			play.Tap("OK");
			Assert.Equal("テンキー正解（1行目）", play.Read());
			play.Tap("アップを閉じる");
			play.Read();
			play.Tap("テンキー");
			Assert.Equal("ステージクリア（2行目）", play.Read());

			// Nine 次のページ taps step through the pages, and the last one loads Stage25.
			play.Taps(Enumerable.Repeat("次のページ", 9).ToArray());
			Assert.Equal("Stage25", play.Scene);
			Assert.Equal(1, Play.Pref("ステージ24_クリア"));
			Assert.Equal(1, Play.Pref("ステージ25_解放"));
		}
	}
}
