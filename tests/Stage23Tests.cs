using Xunit;

/// <summary>
/// Solves Stage23. The key meets a dust-blocked keyhole, the greengrocer's item clears it, and the
/// shelf yields the photo stand.
/// </summary>
public class Stage23Tests
{
	[Fact]
	public void FromTheGreengrocersAppleToThePhotoInTheStand()
	{
		using (var play = new Play("Stage23"))
		{
			Assert.Equal("ステージ開始イベント（1行目）", play.Read());
			play.Taps("右", "右", "鍵");
			Assert.Equal("鍵アップ（1行目）", play.Read());
			play.Taps("アップを閉じる", "左", "アイテム欄2", "台所の棚");
			Assert.Equal("ホコリ詰まってる鍵穴に鍵を使う（1行目）", play.Read());

			play.Taps("右", "玄関のドア", "右", "八百屋さん");
			Assert.Equal("八百屋のおじさんタップ１回目（4行目）", play.Read());
			// The greengrocer's text ends on the Pick close-up.
			Assert.Equal("Pick", UpScreenGroup.Instance.NowUpScreenName);
			play.Taps("アップを閉じる", "左", "自宅へ", "左", "アイテム欄3", "台所の棚");
			Assert.Equal("鍵穴に爪楊枝を使う（1行目）", play.Read());
			//ホコリを取った後は、ホコリ取る前の棚とは言わない
			play.Tap("台所の棚");
			// Once the dust is gone, tapping the shelf without an item gives no text.
			Assert.Null(play.Text);
			play.Taps("アイテム欄2", "台所の棚");
			Assert.Equal("テンキー正解（1行目）", play.Read());

			play.Taps("台所の棚", "写真立て");
			Assert.Equal("写真立てアップ（1行目）", play.Read());
			// The stand is turned, its three tabs tapped, and it is closed. The photo is then used
			// on PictureStandOpen, which brings the PhotinStand close-up.
			play.Taps("PictureStandFront", "StandTab1", "StandTab2", "StandTab3", "PictureStandClose", "アイテム欄1", "PictureStandOpen");
			Assert.Equal("PhotinStand", UpScreenGroup.Instance.NowUpScreenName);
			Assert.Equal("ステージクリア（1行目）", play.Read());

			play.AssertCleared(23);
		}
	}
}
