using Xunit;

/// <summary>
/// Solves Stage08. The door refuses until the mother has been tapped. After that the school bag
/// opens to a print whose two buttons are stepped.
/// </summary>
public class Stage08Tests
{
	[Fact]
	public void AfterTheMotherTheSchoolBagOpensAndThePrintReads654()
	{
		using (var play = new Play("Stage08"))
		{
			//おかあちゃんより先にドアへ
			play.Taps("テキストを閉じる", "右", "右", "玄関のドア");
			Assert.Equal("フラグ前ドアタップ（1行目）", play.Read());
			play.Taps("右", "おかあちゃん");
			Assert.Equal("おかあちゃんタップ１回目（1行目）", play.Read());

			play.Taps("右", "ランドセル", "テキストを閉じる", "SchoolBagClose", "PrintSheet");
			Assert.Equal("プリントアップ（1行目）", play.Read());
			// Eight PrintButton2 taps and seven PrintButton3 taps bring the clear text with no
			// confirm tap.
			for (int i = 0; i < 8; i++) play.Tap("PrintButton2");
			for (int i = 0; i < 7; i++) play.Tap("PrintButton3");
			Assert.Equal("ステージクリア（1行目）", play.Read());

			play.AssertCleared(8);
		}
	}
}
