/*
 * Solves Stage04. The shelf shows the keypad only after the mother's first text, and 決定 with the
 * starting code gives the wrong-answer text. The remote from the opened shelf turns the TV on.
 */
using Xunit;

public class Stage04Tests
{
	[Fact]
	public void TheMothersHintOpensTheShelfLockAndTheRemoteTurnsOnTheTV()
	{
		using (var play = new Play("Stage04"))
		{
			play.Read();
			play.Tap("テレビの下の棚");
			Assert.Equal("行く前のTV下棚（1行目）", play.Read());
			play.Taps("左", "左", "おかあちゃん");
			Assert.Equal("おかあちゃんタップ１回目（1行目）", play.Read());
			play.Taps("右", "右", "テレビの下の棚");
			Assert.Equal("テンキーアップ（1行目）", play.Read());
			play.Tap("決定");
			Assert.Equal("テンキー不正解（1行目）", play.Read());
			// Three LockPanel1 taps, one LockPanel2 tap and two LockPanel3 taps set the code that
			// 決定 accepts.
			play.Taps("LockPanel1", "LockPanel1", "LockPanel1", "LockPanel2", "LockPanel3", "LockPanel3", "決定");
			Assert.Equal("テンキー正解（1行目）", play.Read());

			play.Taps("アップを閉じる", "テレビの下の棚", "リモコン");
			Assert.Equal("リモコンアップ（1行目）", play.Read());
			play.Taps("アップを閉じる", "アイテム欄1", "テレビ");
			Assert.Equal("ステージクリア（1行目）", play.Read());
			Assert.True(Play.Shown("テレビの映像"));
			play.AssertCleared(4);
		}
	}
}
