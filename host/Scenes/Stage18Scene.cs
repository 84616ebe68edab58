// Stage18: the shared stage parts; the stage's own parts are not built yet.
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage18Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager18>();
			scene.Finish();
		}
	}
}
