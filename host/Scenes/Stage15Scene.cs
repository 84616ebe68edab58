// Stage15: the memo tells which of the stick box's six panels to press (3, 4 and 6); the box
// opens and the stick inside clears the stage. The box is kept in the living-room closet.
using System;
using UnityEngine;
using static GameHost.Build;
using static GameHost.Stage14Scene;

namespace GameHost
{
	public static class Stage15Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager15>();
			GameManager15 m = (GameManager15)scene.Manager;

			scene.Thing("居間", "メモ", m.OnMemo);
			scene.Up("Memo");
			//押入れの中の箱（アップ画面「StickBox」より先に見つかるように押入れのアップに置く）
			scene.UpThing(UpScreenGroup.GetUpObject("Armoire"), "StickBox", m.OnStickBox, false);

			//箱：閉じている間は６枚のパネル、開くと中に棒
			GameObject box = scene.Up("StickBox");
			GameObject closed = Part(box, "StickBoxClose");
			Action[] panels = { m.OnStickBoxPanel1, m.OnStickBoxPanel2, m.OnStickBoxPanel3, m.OnStickBoxPanel4, m.OnStickBoxPanel5, m.OnStickBoxPanel6 };
			for (int i = 0; i < panels.Length; i++)
			{
				scene.UpThing(closed, "StickBoxPanel" + (i + 1), panels[i]).AddComponent<UISprite>().spriteName = "st15_panel_" + (i + 1);
			}
			scene.UpThing(Part(box, "StickBoxOpen", false), "棒", m.OnStick);
			scene.Up("Stick");
			scene.Finish();
		}
	}
}
