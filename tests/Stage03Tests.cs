/*
 * Solves Stage03. The cloth can't be taken until the chair is placed under it, and dragging over a
 * spot without the cloth selected wipes nothing.
 */
using Xunit;

public class Stage03Tests
{
	[Fact]
	public void TheChairReachesTheClothThatWipesTheThreeSpots()
	{
		using (var play = new Play("Stage03"))
		{
			play.Read();
			play.Tap("DustCloth");
			Assert.Equal("椅子置く前の雑巾タップ（1行目）", play.Read());
			play.Tap("ゴミ1");
			Assert.Equal("汚れている場所タップ（1行目）", play.Read());
			//雑巾を持たずにこすっても、どの汚れも落ちない
			for (int i = 0; i < 3; i++) play.Game.Drag("ゴミ2", "居間の背景");
			Assert.True(Play.Shown("ゴミ1") && Play.Shown("ゴミ2") && Play.Shown("ゴミ3"));

			play.Taps("右", "椅子");
			Assert.Equal("椅子アップ（1行目）", play.Read());
			play.Taps("アップを閉じる", "左", "アイテム欄1", "居間の椅子を置く場所");
			Assert.True(Play.Shown("居間の椅子"));
			play.Tap("DustCloth");
			Assert.Equal("ぞうきんのアップ（1行目）", play.Read());
			play.Taps("アップを閉じる", "アイテム欄1");
			// Each spot takes three drags of the selected cloth onto itself. The clear text opens
			// only after the third spot is wiped.
			foreach (string dust in new[] { "ゴミ1", "ゴミ2", "ゴミ3" })
				for (int i = 0; i < 3; i++) play.Game.Drag(dust, dust);
			Assert.Equal("ステージクリア（1行目）", play.Read());
			play.AssertCleared(3);
		}
	}
}
