// Stage03: the chair from the kitchen placed in the living room, the cloth taken from up high, and
// the three dirt spots wiped (three drags each) to clear the stage.
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage03Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager03>();
			GameManager03 manager = (GameManager03)scene.Manager;

			//台所の椅子と、居間の椅子を置く場所
			scene.Thing("台所", "椅子", manager.OnChair);
			scene.Thing("居間", "居間の椅子", null, false);
			scene.Thing("居間", "居間の椅子を置く場所", o => manager.OnChairSet());

			//居間の汚れ（タップで台詞、ドラッグで拭く）
			for (int i = 1; i <= 3; i++)
			{
				string name = "ゴミ" + i;
				GameObject dust = scene.Thing("居間", name, o => manager.OnDustPointText());
				Add<SpriteRenderer>(dust);
				StageScene.Drags drags = Add<StageScene.Drags>(dust);
				drags.ondragstart = () => manager.OnDustDragStart(name);
				drags.ondragend = manager.OnDustDragRelease;
			}

			//高いところの雑巾は常に描かれる（アップ画面のDustClothより先に見つかるように前に置く）
			GameObject high = Obj("高いところ", scene.UpScreen.gameObject);
			Button("DustCloth", high, ZStage, manager.OnDustCloth);
			Obj("DecoDustCloth", scene.Up("DustCloth"));
			scene.Up("Chair");
			scene.Finish();
		}
	}
}
