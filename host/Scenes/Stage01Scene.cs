// Stage01: the shared stage parts, the tutorial prompt, and the mother's room whose window is
// closed to clear the stage.
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage01Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager01>();
			GameManager01 manager = (GameManager01)scene.Manager;
			Set(manager, "tutorial_start", Button("チュートリアル開始", scene.UI, ZPrompt, manager.OnTutorialStart, false));
			scene.Finish();
		}
	}
}
