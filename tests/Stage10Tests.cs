using Xunit;

/// <summary>
/// Solves Stage10. The delivery man's text comes first, then the shelf code gives the stamp. The
/// stamp refuses the slip until it has been inked.
/// </summary>
public class Stage10Tests
{
	[Fact]
	public void FromTheDeliveryManToTheStampedParcel()
	{
		using (var play = new Play("Stage10"))
		{
			play.Read();
			play.Taps("右", "右", "配達のお兄さん");
			Assert.Equal("ヤマトお兄さんタップ１回目（1行目）", play.Read());
			play.Taps("左", "左", "テレビの下の棚", "テキストを閉じる", "決定");
			Assert.Equal("テンキー不正解（1行目）", play.Read());
			// Five LockPanel1 taps, four LockPanel2 taps and two LockPanel3 taps set the code that
			// 決定 accepts.
			play.Taps("LockPanel1", "LockPanel1", "LockPanel1", "LockPanel1", "LockPanel1");
			play.Taps("LockPanel2", "LockPanel2", "LockPanel2", "LockPanel2", "LockPanel3", "LockPanel3", "決定");
			Assert.Equal("テンキー正解（1行目）", play.Read());
			play.Taps("アップを閉じる", "テレビの下の棚", "はんこ", "テキストを閉じる", "アップを閉じる", "アイテム欄1");

			play.Taps("右", "右", "荷物", "テキストを閉じる", "伝票");
			// A stamp without ink gives a refusal text, so インク on 朱肉 must be tapped before the
			// slip.
			Assert.Equal("インクをつけずにはんこを押す（1行目）", play.Read());
			play.Taps("アップを閉じる", "左", "朱肉", "テキストを閉じる", "インク");
			Assert.Equal("はんこにインク（1行目）", play.Read());
			play.Taps("アップを閉じる", "右", "荷物", "テキストを閉じる", "伝票");
			Assert.Equal("ステージクリア（1行目）", play.Read());

			play.AssertCleared(10);
		}
	}
}
