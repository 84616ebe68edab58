/*
 * Solves Stage02 in order. First the jug is fetched and the empty cup tapped. Then the jug is
 * poured once without being opened, which is refused. Finally the jug is opened in its close-up
 * and poured into the cup, which clears the stage.
 */
using Xunit;

public class Stage02Tests
{
	[Fact]
	public void TheOpenedJugFillsTheMothersCup()
	{
		using (var play = new Play("Stage02"))
		{
			play.Read();
			play.Taps("左", "左", "水差し");
			Assert.Equal("ポットアップ（1行目）", play.Read());
			play.Taps("アップを閉じる", "右", "右", "コップ");
			Assert.Equal("水の無くなったコップをタップ（1行目）", play.Read());
			play.Taps("アイテム欄1", "コップ");
			Assert.Equal("ポットの口開けずに水を注ぐ（1行目）", play.Read());

			play.Tap("アイテム欄1");
			play.Read();
			play.Taps("WaterJugClose", "アップを閉じる", "コップ");
			Assert.Equal("ステージクリア（1行目）", play.Read());
			Assert.True(Play.Shown("水の入ったコップ"));
			play.AssertCleared(2);
		}
	}
}
