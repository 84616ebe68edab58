// Stage02: the water jug in the kitchen, opened in its close-up and poured into the mother's empty
// cup to clear the stage.
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage02Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager02>();
			GameManager02 manager = (GameManager02)scene.Manager;

			//台所の水差しと、おかあちゃんのコップ（空と水の入ったもの）
			scene.Thing("台所", "水差し", manager.OnWaterJug);
			GameObject full = scene.Thing("おかあちゃんの部屋", "水の入ったコップ", null, false);
			scene.Thing("おかあちゃんの部屋", "コップ", o => manager.OnCop(o, full));

			//水差しのアップ（口を閉じた水差しと開けた水差し）
			GameObject jug = scene.Up("WaterJug");
			scene.UpThing(jug, "WaterJugClose", manager.OnUpWaterJug);
			scene.UpThing(jug, "WaterJugOpen", manager.OnUpWaterJug, false);
			scene.Finish();
		}
	}
}
