using Xunit;

public class Stage13Tests
{
	[Fact]
	public void ThreeBlocksIntoTheBoxAndOntoTheirPoints()
	{
		using (var play = new Play("Stage13"))
		{
			play.Read();
			play.Taps("緑の積み木", "テキストを閉じる", "アップを閉じる", "右", "赤の積み木", "テキストを閉じる", "アップを閉じる");
			play.Taps("左", "左", "黄の積み木", "テキストを閉じる", "アップを閉じる", "右", "積み木箱", "テキストを閉じる");
			play.Taps("アイテム欄1", "箱の中", "アイテム欄2", "箱の中", "アイテム欄3", "箱の中");

			play.Game.Drag("InGreenBlock", "RedPoint");
			play.Game.Drag("InRedBlock", "RedPoint");
			play.Game.Drag("InYellowBlock", "YellowPoint");
			// A block on the wrong point gives no text. The clear comes only once the green block
			// reaches GreenPoint.
			Assert.Null(play.Text);
			play.Game.Drag("InGreenBlock", "GreenPoint");
			Assert.Equal("ステージクリア（1行目）", play.Read());

			play.AssertCleared(13);
		}
	}
}
