/*
 * Solves Stage19. A word typed into the kitchen shelf lock gives the tape that mends the cracked
 * wall.
 */
using Xunit;

public class Stage19Tests
{
	[Fact]
	public void TheWordOpensTheKitchenShelfAndItsTapeMendsTheCrackedWall()
	{
		using (var play = new Play("Stage19"))
		{
			play.Read();
			play.Tap("ひび割れた壁");
			Assert.Equal("ひび割れた壁（1行目）", play.Read());
			play.Taps("右", "右", "台所の棚");
			play.Read();
			// LockPanelInput takes a typed word. Only the second word entered here is accepted.
			play.Game.Type("LockPanelInput", "ピーマン");
			play.Tap("決定");
			Assert.Equal("テンキー不正解（1行目）", play.Read());
			play.Game.Type("LockPanelInput", "トマト");
			play.Tap("決定");
			Assert.Equal("テンキー正解（1行目）", play.Read());

			play.Taps("アップを閉じる", "台所の棚", "ガムテープ");
			Assert.Equal("ガムテープアップ（1行目）", play.Read());
			play.Taps("アップを閉じる", "左", "左", "アイテム欄1", "ひび割れた壁");
			Assert.True(Play.Shown("壁のガムテープ"));
			Assert.Equal("ステージクリア（1行目）", play.Read());

			play.AssertCleared(19);
		}
	}
}
