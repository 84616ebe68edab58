using System.Linq;
using Xunit;

/// <summary>
/// Solves Stage16. A dial code opens the kitchen shelf, and its key opens the TV shelf with the
/// yarn.
/// </summary>
public class Stage16Tests
{
	[Fact]
	public void TheDialsOpenTheKitchenShelfAndItsKeyTheShelfWithTheYarn()
	{
		using (var play = new Play("Stage16"))
		{
			play.Taps("テキストを閉じる", "テレビの下の棚");
			Assert.Equal("鍵付き（1行目）", play.Read());
			play.Taps("右", "台所の棚");
			Assert.Equal("テンキーアップ（1行目）", play.Read());
			play.Tap("決定");
			Assert.Equal("テンキー不正解（1行目）", play.Read());
			// Eight LockPanel1 taps and one LockPanel2 tap set the code before 決定.
			play.Taps(Enumerable.Repeat("LockPanel1", 8).Append("LockPanel2").Append("決定").ToArray());
			Assert.Equal("テンキー正解（1行目）", play.Read());

			play.Taps("アップを閉じる", "台所の棚", "鍵");
			Assert.Equal("鍵アップ（1行目）", play.Read());
			play.Taps("アップを閉じる", "左", "アイテム欄1", "テレビの下の棚", "毛糸玉");
			Assert.Equal("ステージクリア（1行目）", play.Read());
			play.AssertCleared(16);
		}
	}
}
