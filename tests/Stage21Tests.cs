using Xunit;

/// <summary>
/// Solves Stage21. The greengrocer's box is found, its wrapping memo read, its dial lock set, and
/// the tofu taken home to the mother.
/// </summary>
public class Stage21Tests
{
	[Fact]
	public void TheGreengrocersBoxOpensByItsMemoAndTheTofuGoesToTheMother()
	{
		using (var play = new Play("Stage21"))
		{
			play.Read();
			play.Taps("右", "右", "玄関のドア", "右", "八百屋さん", "次の行");
			// The greengrocer's texts leave the PackingBox close-up open.
			Assert.Equal("PackingBox", UpScreenGroup.Instance.NowUpScreenName);
			play.Read();
			play.Tap("包まれた箱");
			Assert.Equal("包み紙アップ（1行目）", play.Read());
			play.Taps("アップを閉じる", "アイテム欄2", "アイテム欄2");
			Assert.Equal("箱アップ（1行目）", play.Read());
			play.Tap("LockBoxClose");
			play.Read();
			play.Tap("決定");
			Assert.Equal("テンキー不正解（1行目）", play.Read());
			// Each entry is the tap count for LockPanel1 to LockPanel5 in order, so the panels get
			// 5, 3, 3, 4 and 4 taps.
			int[] turns = { 5, 3, 3, 4, 4 };
			for (int i = 0; i < turns.Length; i++)
				for (int n = 0; n < turns[i]; n++) play.Tap("LockPanel" + (i + 1));
			play.Tap("決定");
			Assert.Equal("テンキー正解（1行目）", play.Read());
			play.Tap("アップを閉じる");
			play.Read();
			play.Taps("LockBoxClose", "豆腐");
			Assert.Equal("豆腐アップ（1行目）", play.Read());

			play.Taps("アップを閉じる", "左", "自宅へ", "右", "おかあちゃん");
			// Only the start of the mother's common text is checked.
			Assert.StartsWith("お母ちゃんタップ共通", play.Read());
			play.Taps("アイテム欄1", "おかあちゃん");
			Assert.Equal("ステージクリア（1行目）", play.Read());
			play.AssertCleared(21);
		}
	}
}
