// Stage20: three flowers about the house and a wrapping with a ribbon; the flowers bound with the
// ribbon make a bouquet, and giving it to the mother clears the stage.
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage20Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager20>();
			GameManager20 m = (GameManager20)scene.Manager;
			scene.Thing("ぼくの部屋1", "リボン", m.OnRibbon);
			scene.Thing("居間", "青い花", m.OnFlowerBlue);
			scene.Thing("台所", "赤い花", m.OnFlowerRed);
			scene.Thing("玄関", "黄色い花", m.OnFlowerYellow);

			//そろった花（摘んだ花の印は同じ名前のアップ画面より先に見つかる）
			GameObject flowers = scene.Up("Flowers");
			foreach (string name in new[] { "FlowerBlue", "FlowerRed", "FlowerYellow" })
			{
				Obj(name, flowers, false);
				scene.Up(name);
			}
			scene.UpThing(flowers, "そろった花", m.OnFlowers);
			scene.UpThing(scene.Up("Ribbon"), "包みとリボン", m.OnUpRibbon);
			scene.Up("Bouquet");
			scene.Finish();
		}
	}
}
