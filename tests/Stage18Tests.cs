using Xunit;

/// <summary>
/// Solves Stage18. A picture lock opens the wardrobe, and the knit and the wool inside it lead to
/// the blanket in the mother's room.
/// </summary>
public class Stage18Tests
{
	[Fact]
	public void ThePictureLockOpensTheWardrobeAndTheKnitAndWoolBringTheBlanket()
	{
		using (var play = new Play("Stage18"))
		{
			play.Read();
			play.Tap("押入れ");
			play.Read();
			play.Tap("決定");
			Assert.Equal("テンキー不正解（1行目）", play.Read());
			play.Taps("LockPanel1", "LockPanel1", "LockPanel2", "LockPanel2", "LockPanel2", "LockPanel3", "決定");
			Assert.Equal("テンキー正解（1行目）", play.Read());
			play.Taps("アップを閉じる", "押入れ");
			play.Read();

			//一つ目を取ると押入れに戻り、最後の一つは見せたままクリアへ
			play.Tap("Knit");
			Assert.Equal("ニットアップ（1行目）", play.Read());
			Assert.Equal("Armoire", UpScreenGroup.Instance.NowUpScreenName);
			play.Tap("Wool");
			Assert.Equal("Wool", UpScreenGroup.Instance.NowUpScreenName);
			//その間に持っているニットを見ようとしてもクリアは止まらない
			play.Game.Tap("アイテム欄1");
			play.Game.Tap("アイテム欄1");
			Assert.Equal("毛糸玉アップ（1行目）", play.Read());
			Assert.Equal("自宅のおかあちゃんの部屋", StageGroup.Instance.Location);
			Assert.True(Play.Find("ブランケット").activeSelf);
			Assert.Equal("ステージクリア（1行目）", play.Read());

			play.AssertCleared(18);
		}
	}
}
