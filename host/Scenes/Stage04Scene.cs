// Stage04: the mother's hint, the dust box, the three-panel lock on the shelf under the TV, the
// remote inside it, and the TV turned on with the remote to clear the stage.
using System.Linq;
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage04Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager04>();
			GameManager04 manager = (GameManager04)scene.Manager;

			//居間：テレビの映像、棚の中のリモコン、ゴミ箱
			GameObject living = scene.Room("居間");
			Set(manager, "tv_contents", Obj("テレビの映像", living, false));
			Set(manager, "remocon", scene.Thing("居間", "リモコン", o => manager.OnRemoteController(), false));
			scene.Thing("居間", "ゴミ箱", manager.OnDustBox);
			//棚の扉は閉まっている（開いた扉の絵は消えている）
			scene.Shut("居間", "テレビの下の棚");

			//テレビの下の棚の鍵（線が4本ずつの3枚のパネルと決定ボタン）
			GameObject lockup = scene.Up("TVDownShelfLock");
			System.Action[] taps = { manager.OnPanelTop, manager.OnPanelMiddle, manager.OnPanelBottom };
			for (int i = 0; i < taps.Length; i++)
			{
				PanelStage4 panel = Add<PanelStage4>(scene.UpThing(lockup, "LockPanel" + (i + 1), taps[i]));
				Set(panel, "lines", Enumerable.Range(1, 4).Select(n => Obj("線" + n, panel.gameObject, n == 1)));
			}
			scene.UpThing(lockup, "決定", manager.OnPanelCheck);
			scene.Up("DustBox");
			scene.Up("RemoteController");
			scene.Finish();
		}
	}
}
