// Stage07: the scissors found in the kitchen cut the rope of the fish box held from the start; the
// red, blue and black digits under its lid open it, and the fish inside clears the stage.
using System;
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage07Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager07>();
			GameManager07 manager = (GameManager07)scene.Manager;
			scene.Thing("台所", "ハサミ", manager.OnScissors);
			scene.Up("Scissors");

			GameObject box = scene.Up("FishBox");
			scene.UpThing(box, "FishBoxRope", manager.OnFishBoxRope);
			scene.UpThing(box, "FishBoxlid", manager.OnFishBoxLib);
			scene.UpThing(box, "InFish", manager.OnUpBoxinFish, false);

			//魚箱のフタのテンキー（数字はパネルの最初の子）
			GameObject panel = scene.Up("FishBoxPanel");
			Action[] taps = { manager.OnUpFishBoxPanelRed, manager.OnUpFishBoxPanelBlue, manager.OnUpFishBoxPanelBlack };
			string[] colors = { "Red", "Blue", "Black" };
			for (int i = 0; i < colors.Length; i++) Label("数字", scene.UpThing(panel, "Panel" + colors[i], taps[i]), "0");
			scene.UpThing(panel, "OK", manager.OnUpFishBoxPanelOK);
			StageScene.Deco(panel);

			scene.Up("Fish");
			scene.Finish();
		}
	}
}
