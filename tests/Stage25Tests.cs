using Xunit;

/// <summary>
/// Solves Stage25. Sugar, the egg held from the start, and the bowl make the egg mix, and the pan
/// cooks it. Three result pages then lead to the Ending scene.
/// </summary>
public class Stage25Tests
{
	[Fact]
	public void FromTheEggHeldAtTheStartThroughTheOmeletteAndTheResultToTheEnding()
	{
		using (var play = new Play("Stage25"))
		{
			play.Taps("テキストを閉じる", "右", "台所の棚", "砂糖");
			play.Read();
			play.Taps("アップを閉じる", "ボウル");
			play.Read();
			// Four taps on the bowl with アイテム欄1 selected give 砂糖が足りない. The sugar must go in first.
			play.Taps("アイテム欄1", "ボウルの中", "ボウルの中", "ボウルの中", "ボウルの中");
			Assert.Equal("砂糖が足りない（1行目）", play.Read());
			play.Taps("アイテム欄2", "ボウルの中");
			Assert.Equal("砂糖を入れる（1行目）", play.Read());
			play.Taps("アイテム欄3", "アイテム欄3");
			play.Read();
			play.Taps("ボウルの中", "ボウルの中", "ボウルの中");
			Assert.Equal("卵液ができあがる（1行目）", play.Read());
			play.Taps("アップを閉じる", "フライパン");
			play.Read();
			play.Taps("フライパンの上", "フライパンの上", "フライパンの上");
			Assert.Equal("ステージクリア（1行目）", play.Read());

			// Three 次のページ taps after the clear load Ending, with the stage 25 clear pref set.
			play.Taps("次のページ", "次のページ", "次のページ");
			Assert.Equal("Ending", play.Scene);
			Assert.Equal(1, Play.Pref("ステージ25_クリア"));
		}
	}
}
