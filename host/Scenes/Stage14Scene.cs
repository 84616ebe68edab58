// Stage14: the muffler in the boy's room is worn before going out; the fish shop hands over a
// boxed muffler whose word lock (かえる) opens it, and the frog muffler inside goes on Kerotan.
// Also the small helpers that stages 15–17 share: a part of a close-up, a named child, a lock's
// answer lamps with its OK button.
using System;
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage14Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager14>();
			GameManager14 m = (GameManager14)scene.Manager;

			//ぼくのマフラー
			scene.Thing("ぼくの部屋1", "ぼくのマフラー", m.OnBokuMuffler);
			scene.UpThing(scene.Up("BokuMuffler"), "マフラーを巻く", m.OnUpBokuMuffler);
			scene.UpThing(UpScreenGroup.GetUpObject("Kerotan"), "ケロちゃんの首", m.OnUpKerotan);

			//魚屋さんの箱と、マフラー入りの箱（開いた箱にカエルマフラー）
			scene.Up("FishBox");
			GameObject box = scene.Up("BoxinMuffler");
			scene.UpThing(box, "BoxinMufflerClose", m.OnUpBoxinMuffler);
			scene.UpThing(Part(box, "BoxinMufflerOpen", false), "カエルマフラー", m.OnKerotanMuffler);
			scene.Up("KaeruMuffler");

			//箱の鍵：言葉を入れて決定
			GameObject panel = scene.Up("BoxinMufflerPanel");
			Add<UIInput>(Tappable(Obj("BoxinMufflerInput", panel), panel.transform.position.z - 0.005f));
			Answer(scene, panel, m.OnAnswerOK);
			scene.Finish();
		}

		/// <summary>A part of a close-up at its depth, so what is tapped inside it lies in front of the close-up.</summary>
		public static GameObject Part(GameObject up, string name, bool active = true)
		{
			GameObject part = Obj(name, up, active);
			part.transform.position = up.transform.position;
			return part;
		}

		/// <summary>A lock's answer lamps (DecoAnswer: index 1 lights when right) and its OK button.</summary>
		public static void Answer(StageScene scene, GameObject up, Action ok)
		{
			StageScene.Deco(up);
			scene.UpThing(up, "決定", ok);
		}
	}
}
