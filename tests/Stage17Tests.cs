using System.Linq;
using Xunit;

/// <summary>
/// Solves Stage17. The drug store drawer has a three-letter lock. Once it is open, tapping the
/// drawer again shows the yogurt.
/// </summary>
public class Stage17Tests
{
	[Fact]
	public void TheLettersJOYUnlockTheDrugStoreDrawerAndTheYogurtIsFound()
	{
		using (var play = new Play("Stage17"))
		{
			play.Taps("テキストを閉じる", "右", "右", "玄関のドア", "左", "薬屋の引き出し");
			Assert.Equal("テンキーアップ（1行目）", play.Read());
			play.Tap("決定");
			Assert.Equal("テンキー不正解（1行目）", play.Read());
			// One LockPanel1 tap, three LockPanel2 taps and six LockPanel3 taps turn the letter
			// labels to the word checked on the next line.
			play.Taps(new[] { "LockPanel1" }.Concat(Enumerable.Repeat("LockPanel2", 3)).Concat(Enumerable.Repeat("LockPanel3", 6)).Append("決定").ToArray());
			Assert.Equal("JOY", string.Concat(Enumerable.Range(1, 3).Select(i => Play.Find("LockPanel" + i + "の文字").GetComponent<UILabel>().text)));
			Assert.Equal("テンキー正解（1行目）", play.Read());

			// The drawer is tapped twice and 次の行 once before ヨクルト shows and the clear text reaches
			// its end.
			play.Taps("アップを閉じる", "薬屋の引き出し", "薬屋の引き出し", "次の行");
			Assert.True(Play.Shown("ヨクルト"));
			Assert.Equal("ステージクリア（2行目）", play.Read());
			play.AssertCleared(17);
		}
	}
}
