// Stage17: the drug store's drawer has a letter lock (J, O, Y); unlocked and opened, it gives the
// yogurt that clears the stage. Kerotan wears a knit.
using System;
using UnityEngine;
using static GameHost.Build;
using static GameHost.Stage14Scene;

namespace GameHost
{
	public static class Stage17Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager17>();
			GameManager17 m = (GameManager17)scene.Manager;

			//引き出しは閉じた絵から（SpriteRendererが見えていれば開いている）
			scene.Shut("薬屋さん", "薬屋の引き出し");
			Set(m, "ui_yokuruto", Obj("ヨクルト", scene.UI, false));
			//ケロちゃんのニット（アップ画面「KerotanKnit」より先に見つかるようにケロちゃんのアップに置く）
			scene.UpThing(UpScreenGroup.GetUpObject("Kerotan"), "KerotanKnit", m.OnUpKerotan, false);
			scene.Up("KerotanKnit");

			//引き出しの鍵：３つの文字（タップで次の文字）
			GameObject panel = scene.Up("LockPanel");
			Action[] letters = { m.OnLockPanel1, m.OnLockPanel2, m.OnLockPanel3 };
			for (int i = 0; i < letters.Length; i++)
			{
				string name = "LockPanel" + (i + 1);
				Label(name + "の文字", scene.UpThing(panel, name, letters[i]), "A");
			}
			Answer(scene, panel, m.OnAnswerOK);
			scene.Up("Yokuruto");
			scene.Finish();
		}
	}
}
