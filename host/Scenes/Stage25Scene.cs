// Stage25: cooking an omelette at home. The egg held from the start, the sugar from the kitchen
// shelf and the bowl go together in the bowl's close-up, the mixture into the frying pan, and the
// stage's own result pages lead to the Ending scene.
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage25Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager25>();
			GameManager25 m = (GameManager25)scene.Manager;

			//台所の棚の砂糖、ボウル、フライパン
			Set(m, "sugar", scene.Thing("台所", "砂糖", o => m.OnSugar(), false));
			scene.Thing("台所", "ボウル", m.OnBowl);
			scene.Thing("台所", "フライパン", o => m.OnFryingpan());

			//アップ画面（ボウルの中の砂糖が、砂糖のアップ画面より先に見つかる）
			GameObject bowl = scene.Up("Bowl");
			scene.UpThing(bowl, "ボウルの中", m.OnUpBowl);
			foreach (string part in new[] { "Symbol", "Sugar", "Egg1", "BowlParts2", "BowlParts3" }) Obj(part, bowl, false);
			Obj("BowlParts1", bowl);
			GameObject pan = scene.Up("Fryingpan");
			scene.UpThing(pan, "フライパンの上", m.OnUpFryingpan);
			Obj("Omelet1", pan, false);
			Obj("Omelet2", pan, false);
			scene.Up("Sugar");
			scene.Up("Egg");
			scene.Up("Omelet");
			//棚は閉じている
			scene.Shut("台所", "台所の棚");
			scene.Finish();
			Set(m, "result", Stage24Scene.Pages(scene.UI, "リザルト", 3, m.OnPageNext, m.PageTweenFinish, m.ResultEnd));
		}
	}
}
