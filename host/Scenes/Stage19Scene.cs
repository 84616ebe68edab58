// Stage19: a word lock on the kitchen shelf (the memo in my room hints at it); the packing tape
// inside mends the cracked wall of my room and clears the stage.
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage19Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager19>();
			GameManager19 m = (GameManager19)scene.Manager;
			scene.Thing("ぼくの部屋1", "メモ", o => m.OnMemo());
			scene.Thing("ぼくの部屋1", "ひび割れた壁", o => m.OnWallCrack());
			//棚の中のガムテープと、壁に貼ったガムテープ
			Set(m, "tapes", new[]
			{
				scene.Thing("台所", "ガムテープ", o => m.OnPackingTape(), false),
				Obj("壁のガムテープ", scene.Room("ぼくの部屋1"), false),
			});
			scene.Up("Memo");
			scene.Up("PackingTape");

			//文字を入れる鍵
			GameObject panel = scene.Up("LockPanel");
			Tappable(Obj("LockPanelInput", panel), panel.transform.position.z - 0.005f).AddComponent<UIInput>();
			scene.UpThing(panel, "決定", m.OnAnswerOK);
			StageScene.Deco(panel);
			//棚は閉じている
			scene.Shut("台所", "台所の棚");
			scene.Finish();
		}
	}
}
