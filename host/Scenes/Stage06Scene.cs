// Stage06: out of the door to the shopping street, where the letter from the greengrocer is
// posted, his strawberries go to the chemist for a candy, and the candy to the fishmonger clears
// the stage. The shopkeepers and the post box are the shared ones; this adds the post's slot and
// the close-ups the texts open.
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage06Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager06>();
			GameManager06 manager = (GameManager06)scene.Manager;
			//ポストのアップの投函口
			GameObject post = UpScreenGroup.GetUpObject("Post");
			scene.UpThing(post, "投函口", manager.OnUpPost);
			foreach (string up in new[] { "Letter", "Strawberry", "Candy", "FishBox" }) scene.Up(up);
			scene.Finish();
		}
	}
}
