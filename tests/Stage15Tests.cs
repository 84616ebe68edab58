using Xunit;

/// <summary>
/// Solves Stage15. The memo, then the closet's panel lock, then the stick that clears the stage.
/// </summary>
public class Stage15Tests
{
	[Fact]
	public void PanelsThreeFourAndSixOpenTheStickBoxInTheCloset()
	{
		using (var play = new Play("Stage15"))
		{
			play.Taps("テキストを閉じる", "メモ");
			Assert.Equal("メモアップ（1行目）", play.Read());
			play.Taps("アップを閉じる", "押入れ", "テキストを閉じる", "StickBox");
			Assert.Equal("テンキーアップ（1行目）", play.Read());

			play.Tap("StickBoxPanel1");
			// One panel tap opens no text and shows no 棒. After the four taps that follow, the
			// lock opens and no item slot takes taps.
			Assert.Null(play.Text);
			Assert.False(Play.Shown("棒"));
			play.Taps("StickBoxPanel1", "StickBoxPanel3", "StickBoxPanel4", "StickBoxPanel6");
			Assert.Equal("テンキー正解（1行目）", play.Read());
			Assert.DoesNotContain("アイテム欄1", play.Tappable);

			play.Tap("棒");
			Assert.Equal("ステージクリア（1行目）", play.Read());
			play.AssertCleared(15);
		}
	}
}
