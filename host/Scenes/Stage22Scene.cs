// Stage22: the word lock on the wardrobe (its hint in the picture book), the camera and the film
// inside, the film put into the camera, and the camera handed to mother for a photo to clear the
// stage.
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage22Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager22>();
			GameManager22 m = (GameManager22)scene.Manager;

			//絵本（しかけのページに答え）
			scene.Thing("ぼくの部屋1", "絵本", o => m.OnBook());
			GameObject book = scene.Up("Book");
			scene.UpThing(book, "BookClose", m.OnBookOpen);
			scene.UpThing(book, "BookOpen", m.OnBookOpen, false);

			//押入れの鍵（言葉を入れる）
			GameObject lockpanel = scene.Up("LockPanel");
			float z = lockpanel.transform.position.z - 0.005f;
			StageScene.Deco(lockpanel);
			Tappable(Obj<UIInput>("LockPanelInput", lockpanel).gameObject, z);
			scene.UpThing(lockpanel, "OK", m.OnAnswerOK);

			//押入れの中のカメラとフィルム
			GameObject armoire = UpScreenGroup.GetUpObject("Armoire");
			GameObject camera = null;
			camera = scene.UpThing(armoire, "カメラ", () => m.OnCamera(camera));
			scene.UpThing(armoire, "InFilm", m.OnFilm);

			scene.Up("Camera");
			//カメラかフィルムを選んでフィルムをタップするとカメラに入る
			scene.UpThing(scene.Up("Film"), "フィルム", m.ItemSynthesis);
			scene.Up("Picture");
			scene.Finish();
		}
	}
}
