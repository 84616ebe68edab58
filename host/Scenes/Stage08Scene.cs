// Stage08: after the mother is spoken to, the school bag in my room opens; the print inside shows
// three digits that read 6, 5, 4 to clear the stage.
using System;
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage08Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager08>();
			GameManager08 manager = (GameManager08)scene.Manager;
			//ランドセル（開いた方、閉じた方、中のプリントの順）
			GameObject open = scene.Thing("ぼくの部屋1", "開いたランドセル", o => manager.OnSchoolBag(), false);
			GameObject closed = scene.Thing("ぼくの部屋1", "ランドセル", o => manager.OnSchoolBag());
			Set(manager, "schoolbags", new[] { open, closed, Obj("ランドセルのプリント", open) });

			//中のプリントはプリントのアップより先に見つかるように、ランドセルのアップを先に作る
			GameObject bag = scene.Up("SchoolBag");
			GameObject upopen = Obj("SchoolBagOpen", bag, false);
			upopen.transform.position = bag.transform.position;
			scene.UpThing(bag, "SchoolBagClose", manager.OnSchoolBagCover);
			scene.UpThing(upopen, "PrintSheet", manager.OnPrintSheet);

			GameObject print = scene.Up("PrintSheet");
			Action[] taps = { manager.OnPrintButton1, manager.OnPrintButton2, manager.OnPrintButton3 };
			for (int i = 0; i < taps.Length; i++)
				Add<UISprite>(scene.UpThing(print, "PrintButton" + (i + 1), taps[i])).spriteName = "st8_print_btn_6";
			scene.Finish();
		}
	}
}
