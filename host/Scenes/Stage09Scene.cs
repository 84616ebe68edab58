// Stage09: the mother gives 100 yen, the wallet in the bag in my room takes it, and out in the
// shopping street the greengrocer asks for the bus time read from the timetable; the right time
// clears the stage.
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage09Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager09>();
			GameManager09 manager = (GameManager09)scene.Manager;
			Set(manager, "bag", scene.Thing("ぼくの部屋1", "バッグ", o => manager.OnBaginWallet()));
			scene.Thing("商店街通り", "バス停", o => manager.OnTimeTable());

			//ファスナーが閉まっている（FastenerCloseが出ている）バッグ、開けると中に財布
			GameObject bag = scene.Up("BaginWallet");
			scene.UpThing(bag, "FastenerClose", manager.OnBaginWalletFastener);
			GameObject opened = scene.UpThing(bag, "FastenerOpen", manager.OnBaginWalletFastener, false);
			scene.UpThing(opened, "InWallet", manager.OnWallet);
			scene.UpThing(scene.Up("Wallet"), "財布の中", manager.OnUpWallet);
			scene.Up("Money100yen");
			scene.Up("TimeTable");

			//時刻を入れるアップ画面はそれ自体が入力欄
			GameObject input = scene.Up("TimeTableInput");
			Add<UIInput>(input);
			scene.UpThing(input, "AnswerOK", manager.OnAnswerOK);
			scene.Finish();
		}
	}
}
