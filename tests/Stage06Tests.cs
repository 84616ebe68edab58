/*
 * Solves Stage06 across the shopping street: the letter goes into the post, the strawberry goes to
 * 薬屋さん, and the candy goes to 魚屋さん. Read follows 次の行 to the text's last line, so each expected
 * string is that last line.
 */
using Xunit;

public class Stage06Tests
{
	[Fact]
	public void TheLetterTheStrawberryAndTheCandyLeadToTheFishBox()
	{
		using (var play = new Play("Stage06"))
		{
			play.Taps("テキストを閉じる", "右", "右", "玄関のドア");
			Assert.Equal("商店街の商店街通り", StageGroup.Instance.Location);

			play.Taps("右", "八百屋さん");
			Assert.Equal("八百屋のおじさんタップ１回目（4行目）", play.Read());
			play.Taps("アップを閉じる", "左", "ポスト", "テキストを閉じる", "アイテム欄1", "投函口");
			Assert.Equal("手紙を出す（1行目）", play.Read());
			play.Taps("アップを閉じる", "右", "八百屋さん");
			Assert.Equal("手紙出した後八百屋さんをタップ（1行目）", play.Read());

			play.Taps("アップを閉じる", "右", "右", "薬屋さん", "テキストを閉じる", "アイテム欄1", "薬屋さん");
			Assert.Equal("苺を薬屋さんにあげる（4行目）", play.Read());
			play.Taps("アップを閉じる", "左", "魚屋さん", "テキストを閉じる", "魚屋さん");
			//飴を選ばずに渡そうとする
			Assert.Equal("魚屋のおじさんタップ２回目以降（1行目）", play.Read());
			// 魚屋さん tapped without the candy selected gives only the repeat text. Selecting アイテム欄1
			// first clears the stage.
			play.Taps("アイテム欄1", "魚屋さん");
			Assert.Equal("ステージクリア（2行目）", play.Read());

			play.AssertCleared(6);
		}
	}
}
