// Stage10: the delivery man at the entrance waits for a stamp. The TV shelf's three-panel lock
// (6-5-3) opens it, the stamp inside is inked on the pad in the kitchen and pressed on the parcel.
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage10Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager10>();
			GameManager10 m = (GameManager10)scene.Manager;

			//テレビの下の棚は閉じて始まり、開くとはんこが見える
			scene.Shut("居間", "テレビの下の棚");
			Set(m, "hanko", scene.Thing("居間", "はんこ", o => m.OnHanko(), false));
			scene.Thing("台所", "朱肉", m.OnInk);
			scene.Thing("玄関", "配達のお兄さん", o => m.OnYamato());
			scene.Thing("玄関", "荷物", o => m.OnBaggage());

			//棚の鍵（パネル3枚と決定）
			GameObject panel = scene.Up("SunaoPanel");
			scene.Dials(panel, "st10_key_n_base_1", m.OnLockPanel1, m.OnLockPanel2, m.OnLockPanel3);
			StageScene.Deco(panel);
			scene.UpThing(panel, "決定", m.OnAnswerOK);

			GameObject baggage = scene.Up("Baggage");
			scene.UpThing(baggage, "伝票", m.OnUpBaggage);
			Obj("BaggageHanko", baggage, false);
			scene.UpThing(scene.Up("Ink"), "インク", m.OnUpInk);
			Obj("HankoOn", scene.Up("Hanko"), false);
			scene.Finish();
		}
	}
}
