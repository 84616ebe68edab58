using Xunit;

/// <summary>
/// Solves Stage09. The bag's fastener opens to the wallet, and the 100-yen item goes inside. The
/// greengrocer then opens the timetable input, where the bus time is typed.
/// </summary>
public class Stage09Tests
{
	[Fact]
	public void TheHundredYenGoesInTheWalletAndTheBusTimeClearsTheStage()
	{
		using (var play = new Play("Stage09"))
		{
			play.Taps("テキストを閉じる", "右", "右", "右", "おかあちゃん");
			Assert.Equal("おかあちゃんタップ１回目（1行目）", play.Read());
			play.Taps("アップを閉じる", "右", "バッグ");
			Assert.Equal("バッグ閉まってるアップ（1行目）", play.Read());
			play.Tap("FastenerClose");
			Assert.Equal("バッグ開いたアップ（1行目）", play.Read());
			play.Taps("InWallet", "テキストを閉じる", "アイテム欄1", "財布の中");
			Assert.Equal("お財布に１００円を入れる（1行目）", play.Read());

			play.Taps("右", "右", "右", "玄関のドア", "右", "八百屋さん", "テキストを閉じる", "八百屋さん", "テキストを閉じる");
			// The greengrocer's texts end on the TimeTableInput close-up, so the typing below goes
			// to that input.
			Assert.Equal("TimeTableInput", UpScreenGroup.Instance.NowUpScreenName);
			// The half-width 12:00 is refused. The full-width １３：１０ is the form this test expects
			// to pass.
			play.Game.Type("TimeTableInput", "12:00");
			play.Tap("AnswerOK");
			Assert.Equal("バスの時間不正解（1行目）", play.Read());
			play.Game.Type("TimeTableInput", "１３：１０");
			play.Tap("AnswerOK");
			Assert.Equal("ステージクリア（1行目）", play.Read());

			play.AssertCleared(9);
		}
	}
}
