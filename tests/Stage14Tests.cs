using Xunit;

public class Stage14Tests
{
	[Fact]
	public void TheMufflerIsWornTheBoxOpensToAWordAndTheFrogMufflerGoesOnKerotan()
	{
		using (var play = new Play("Stage14"))
		{
			play.Taps("テキストを閉じる", "右", "右", "玄関のドア");
			Assert.Equal("マフラーを巻かずに外へ出ようとする（1行目）", play.Read());
			play.Taps("右", "右", "ぼくのマフラー");
			Assert.Equal("マフラーを取る（1行目）", play.Read());
			// Taking the muffler queues a second text, so each of these two Read calls closes one
			// text.
			Assert.Equal("マフラー着ける（1行目）", play.Read());

			play.Taps("アップを閉じる", "左", "左", "玄関のドア", "右", "右", "魚屋さん");
			Assert.Equal("魚屋のおじさんタップ１回目（4行目）", play.Read());
			play.Taps("BoxinMufflerClose", "テキストを閉じる");
			// Game.Type returns null when the input takes the text. The word is judged only when
			// 決定 is tapped.
			Assert.Null(play.Game.Type("BoxinMufflerInput", "いぬ"));
			play.Tap("決定");
			Assert.Equal("テンキー不正解（1行目）", play.Read());
			Assert.Null(play.Game.Type("BoxinMufflerInput", "かえる"));
			play.Tap("決定");
			Assert.Equal("テンキー正解（1行目）", play.Read());
			play.Taps("アップを閉じる", "BoxinMufflerClose", "カエルマフラー", "テキストを閉じる", "アップを閉じる", "アップを閉じる");

			play.Taps("左", "左", "ケロちゃん", "テキストを閉じる", "アイテム欄1", "ケロちゃんの首");
			Assert.Equal("ステージクリア（1行目）", play.Read());
			play.AssertCleared(14);
		}
	}
}
