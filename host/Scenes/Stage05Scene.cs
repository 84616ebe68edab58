// Stage05: the globe's hint, the watering box opened with the animal's name, the watering can
// filled at the kitchen tap, and the withered flower at the entrance watered to clear the stage.
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage05Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager05>();
			GameManager05 manager = (GameManager05)scene.Manager;

			//居間の地球儀と水やり箱、玄関の花（枯れた花と咲いた花）
			scene.Thing("居間", "地球儀", o => manager.OnGlobe());
			scene.Thing("居間", "水やり箱", o => manager.OnWateringBox());
			scene.Thing("玄関", "枯れた花", o => manager.OnFlower());
			scene.Thing("玄関", "咲いた花", null, false);

			//地球儀のアップ（ドラッグで回す）
			GameObject up = scene.Up("Globe");
			GameObject globe = Tappable(Obj("GlobeBody", up), up.transform.position.z - 0.005f);
			Obj("地球", globe);
			StageScene.Drags drags = Add<StageScene.Drags>(globe);
			drags.onpress = manager.OnDragGlobeBody;
			drags.ondrag = manager.OnDragGlobeBodyStart;
			drags.ondragend = manager.OnDragGlobeBodyEnd;

			//水やり箱のアップ（閉じた箱に答えの入力、開いた箱にじょうろ）
			GameObject box = scene.Up("WateringBox");
			float z = box.transform.position.z - 0.005f;
			UIInput input = Add<UIInput>(Tappable(Obj("WateringBoxInput", Obj("WateringBoxClose", box)), z));
			input.onSubmit.Add(new EventDelegate(manager.OnBoxAnswerOK));
			StageScene.Deco(box);
			Button("ItemWateringCan", Obj("WateringBoxOpen", box, false), z, manager.OnWateringCan);

			//じょうろのアップ（中の水）と花のアップ
			Obj("InWater", scene.Up("WateringCan"), false);
			GameObject flower = scene.Up("Flower");
			scene.UpThing(flower, "FlowerOld", manager.OnUpFlower);
			Obj("FlowerNew", flower, false);
			scene.Finish();
		}
	}
}
