/*
 * Solves Stage05. It turns the globe, answers the box's word lock, fills the can at the tap and
 * waters the flower. It then follows the clear screen through the comic into Stage06.
 */
using UnityEngine;
using Xunit;

public class Stage05Tests
{
	[Fact]
	public void TheZebraOpensTheBoxAndTheFilledCanWatersTheFlower()
	{
		using (var play = new Play("Stage05"))
		{
			play.Read();
			//地球儀はドラッグで回る
			play.Tap("地球儀");
			play.Read();
			// A drag from the globe body onto the close button turns 地球 away from its identity
			// rotation, with no text opened.
			play.Game.Drag("GlobeBody", "アップを閉じる");
			Assert.NotEqual(Quaternion.identity, Play.Find("地球").transform.localRotation);
			play.Tap("アップを閉じる");
			play.Tap("水やり箱");
			Assert.Equal("テンキーアップ（1行目）", play.Read());
			// Game.Type writes into the named input. うま is refused and しまうま opens the box.
			play.Game.Type("WateringBoxInput", "うま");
			Assert.Equal("テンキー不正解（1行目）", play.Read());
			play.Game.Type("WateringBoxInput", "しまうま");
			Assert.Equal("テンキー正解（1行目）", play.Read());
			play.Tap("ItemWateringCan");
			Assert.Equal("ジョウロアップ（1行目）", play.Read());
			play.Tap("アップを閉じる");
			Assert.Equal("なにもない（1行目）", play.Read());

			play.Taps("アップを閉じる", "右", "アイテム欄1", "台所の水道");
			Assert.Equal("水を入れた（1行目）", play.Read());
			play.Taps("アップを閉じる", "右", "枯れた花");
			Assert.Equal("枯れた花アップ（1行目）", play.Read());
			play.Tap("FlowerOld");
			Assert.Equal("ステージクリア（1行目）", play.Read());
			Assert.True(Play.Shown("咲いた花"));
			play.AssertCleared(5);

			//5ステージごとに漫画をはさんで次のステージへ
			play.Taps("クリアボタン", "次のステージへ", "漫画1");
			Assert.Equal("Stage06", play.Scene);
		}
	}
}
