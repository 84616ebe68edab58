// Stage16: three dials (9, 2, 1) unlock the kitchen shelf, which holds the key to the shelf under
// the TV, which holds the ball of yarn that clears the stage.
using UnityEngine;
using static GameHost.Build;
using static GameHost.Stage14Scene;

namespace GameHost
{
	public static class Stage16Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager16>();
			GameManager16 m = (GameManager16)scene.Manager;

			//棚は閉じた絵から（SpriteRendererが見えていれば開いている）
			scene.Shut("居間", "テレビの下の棚");
			scene.Shut("台所", "台所の棚");
			Set(m, "yarn", scene.Thing("居間", "毛糸玉", o => m.OnYarn(), false));
			Set(m, "keyhole", Obj("鍵穴", scene.Room("居間")));
			Set(m, "key", scene.Thing("台所", "鍵", o => m.OnKey(), false));
			scene.Thing("居間", "メモ", m.OnMemo);

			//台所の棚の鍵：３つのダイヤル
			GameObject panel = scene.Up("LockPanel");
			scene.Dials(panel, "st16_tenkey_1", m.OnLockPanel1, m.OnLockPanel2, m.OnLockPanel3);
			Answer(scene, panel, m.OnAnswerOK);
			scene.Up("Memo");
			scene.Up("Key");
			scene.Up("Yarn");
			scene.Finish();
		}
	}
}
