// Stage18: a three-picture lock on the living-room wardrobe (押入れ); inside it lie the knit and
// the wool, and taking both brings out the blanket in the mother's room and clears the stage.
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage18Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager18>();
			GameManager18 m = (GameManager18)scene.Manager;
			Obj("KerotanKnit", UpScreenGroup.GetUpObject("Kerotan"), false);

			//押入れの中のニットと毛糸玉（同じ名前のアップ画面より先に見つかる）
			GameObject armoire = UpScreenGroup.GetUpObject("Armoire");
			scene.UpThing(armoire, "Knit", m.OnKnit);
			scene.UpThing(armoire, "Wool", m.OnWool);
			scene.Up("Knit");
			scene.Up("Wool");

			//絵合わせの鍵
			GameObject panel = scene.Up("LockPanel");
			//真ん中のダイヤルだけ絵が違う
			scene.Dials(panel, "st18_tenkey_btn_1_1", m.OnLockPanel1, m.OnLockPanel2, m.OnLockPanel3)[1].spriteName = "st18_tenkey_btn_2_1";
			scene.UpThing(panel, "決定", m.OnAnswerOK);
			StageScene.Deco(panel);
			scene.Finish();
		}
	}
}
