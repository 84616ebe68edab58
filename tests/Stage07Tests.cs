using Xunit;

public class Stage07Tests
{
	[Fact]
	public void TheScissorsCutTheRopeAndTheCodeOpensTheFishBox()
	{
		// Solves Stage07. The scissors cut FishBoxRope, a colour code opens the lid, and tapping
		// InFish clears the stage.
		using (var play = new Play("Stage07"))
		{
			play.Taps("テキストを閉じる", "右", "ハサミ");
			Assert.Equal("ハサミアップ（1行目）", play.Read());
			play.Taps("アップを閉じる", "アイテム欄1", "アイテム欄1", "テキストを閉じる", "アイテム欄2", "FishBoxRope");
			Assert.Equal("ハサミで紐を切る（1行目）", play.Read());

			play.Taps("アイテム欄1", "アイテム欄1", "テキストを閉じる", "FishBoxlid", "テキストを閉じる", "OK");
			Assert.Equal("テンキー不正解（1行目）", play.Read());
			// Three PanelRed, two PanelBlue and four PanelBlack taps make the code that OK
			// accepts.
			play.Taps("PanelRed", "PanelRed", "PanelRed", "PanelBlue", "PanelBlue", "PanelBlack", "PanelBlack", "PanelBlack", "PanelBlack", "OK");
			Assert.Equal("テンキー正解（1行目）", play.Read());
			play.Taps("アップを閉じる", "アイテム欄1", "テキストを閉じる", "InFish");
			Assert.Equal("ステージクリア（1行目）", play.Read());

			play.AssertCleared(7);
		}
	}
}
