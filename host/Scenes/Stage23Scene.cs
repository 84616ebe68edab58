// Stage23: the greengrocer's apple that leaves a toothpick, the key by the entrance, the kitchen
// shelf's keyhole cleared with the toothpick and opened with the key, and the photo put into the
// picture stand found inside to clear the stage.
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage23Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager23>();
			GameManager23 m = (GameManager23)scene.Manager;

			scene.Thing("玄関", "鍵", o => m.OnKey(o));
			//棚の開いた絵は閉じた状態で始まり、開くと写真立てが見える
			scene.Shut("台所", "台所の棚");
			Set(m, "picture_stand", scene.Thing("台所", "写真立て", o => m.OnPictureStand(), false));
			Set(m, "window_food", Obj("ウィンドウのフード", scene.UI, false));

			foreach (string up in new[] { "Apple", "Pick", "Key", "Picture", "PhotinStand" }) scene.Up(up);

			//写真立て（表→裏のタブを三つ開く→開いた裏に写真を入れる）
			GameObject stand = scene.Up("PictureStand");
			scene.UpThing(stand, "PictureStandFront", m.OnUpPictureStand);
			GameObject back = Obj("PictureStandBack", stand, false);
			back.transform.position = stand.transform.position;
			GameObject closed = scene.UpThing(back, "PictureStandClose", m.OnUpPictureStand);
			scene.UpThing(closed, "StandTab1", m.OnStandTab1);
			scene.UpThing(closed, "StandTab2", m.OnStandTab2);
			scene.UpThing(closed, "StandTab3", m.OnStandTab3);
			scene.UpThing(back, "PictureStandOpen", m.OnUpPictureStand, false);
			scene.Finish();
		}
	}
}
