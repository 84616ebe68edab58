using Xunit;

/// <summary>
/// Solves Stage20. The mother's first text, then the wrapping and ribbon, then three flowers taken
/// in order and wrapped, and the bouquet handed over.
/// </summary>
public class Stage20Tests
{
	[Fact]
	public void TheThreeFlowersAndTheRibbonMakeABouquetForTheMother()
	{
		using (var play = new Play("Stage20"))
		{
			play.Read();
			play.Taps("左", "おかあちゃん");
			Assert.Equal("おかあちゃんタップ＊ステージ開始タップ１回のみ（1行目）", play.Read());
			play.Taps("右", "リボン");
			Assert.Equal("包みとリボンアップ（1行目）", play.Read());
			play.Taps("アップを閉じる", "右", "青い花");
			// While the flowers are incomplete, the close-up gives 花アップ不揃い. After the third flower
			// it gives 花アップ揃った, and アイテム欄1 can wrap them.
			Assert.Equal("花アップ不揃い（1行目）", play.Read());
			play.Taps("アップを閉じる", "右", "赤い花");
			play.Read();
			play.Taps("アップを閉じる", "右", "黄色い花");
			Assert.Equal("花アップ揃った（1行目）", play.Read());
			play.Taps("アイテム欄1", "そろった花");
			Assert.Equal("花完成（1行目）", play.Read());

			play.Taps("アップを閉じる", "右", "アイテム欄1", "おかあちゃん");
			Assert.Equal("ステージクリア（1行目）", play.Read());
			play.AssertCleared(20);
		}
	}
}
