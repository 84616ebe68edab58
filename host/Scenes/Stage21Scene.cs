// Stage21: the greengrocer hands over a wrapped box; its wrapping is a memo with the number of the
// box's five-dial lock, and the tofu inside, given to the mother, clears the stage.
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage21Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager21>();
			GameManager21 m = (GameManager21)scene.Manager;
			scene.UpThing(scene.Up("PackingBox"), "包まれた箱", m.OnPackingBox);
			scene.Up("Memo");
			scene.Up("Tofu");

			//豆腐の入った箱（開いた箱の中に豆腐）
			GameObject box = scene.Up("LockBox");
			scene.UpThing(box, "LockBoxClose", m.OnLockBox);
			GameObject open = Obj("LockBoxOpen", box, false);
			Button("豆腐", open, box.transform.position.z - 0.005f, m.OnTofu);

			//五つのダイヤルの鍵
			GameObject panel = scene.Up("LockPanel");
			//４つ目と５つ目のダイヤルは別の絵
			UISprite[] dials = scene.Dials(panel, "st21_tenkey_btn1_1", m.OnLockPanel1, m.OnLockPanel2, m.OnLockPanel3, m.OnLockPanel4, m.OnLockPanel5);
			dials[3].spriteName = dials[4].spriteName = "st21_tenkey_btn2_1";
			scene.UpThing(panel, "決定", m.OnAnswerOK);
			StageScene.Deco(panel);
			scene.Finish();
		}
	}
}
