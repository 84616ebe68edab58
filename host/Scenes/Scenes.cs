// The scenes the host can build, by name, and the objects built once that outlive every load
// (the fade, the loading covers, the audio and the ad objects).
using System;
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Scenes
	{
		static bool persistent;

		/// <summary>A new run: the lasting objects are built again with the next scene.</summary>
		public static void Reset() { persistent = false; }

		/// <summary>What builds the named scene, or null when there is no such scene.</summary>
		public static Action Build(string name)
		{
			Action scene;
			switch (name)
			{
				case "Title": scene = TitleScene.Build; break;
				case "StageSelect": scene = StageSelectScene.Build; break;
				case "Collection": scene = CollectionScene.Build; break;
				case "Ending": scene = EndingScene.Build; break;
				case "Stage01": scene = Stage01Scene.Build; break;
				case "Stage02": scene = Stage02Scene.Build; break;
				case "Stage03": scene = Stage03Scene.Build; break;
				case "Stage04": scene = Stage04Scene.Build; break;
				case "Stage05": scene = Stage05Scene.Build; break;
				case "Stage06": scene = Stage06Scene.Build; break;
				case "Stage07": scene = Stage07Scene.Build; break;
				case "Stage08": scene = Stage08Scene.Build; break;
				case "Stage09": scene = Stage09Scene.Build; break;
				case "Stage10": scene = Stage10Scene.Build; break;
				case "Stage11": scene = Stage11Scene.Build; break;
				case "Stage12": scene = Stage12Scene.Build; break;
				case "Stage13": scene = Stage13Scene.Build; break;
				case "Stage14": scene = Stage14Scene.Build; break;
				case "Stage15": scene = Stage15Scene.Build; break;
				case "Stage16": scene = Stage16Scene.Build; break;
				case "Stage17": scene = Stage17Scene.Build; break;
				case "Stage18": scene = Stage18Scene.Build; break;
				case "Stage19": scene = Stage19Scene.Build; break;
				case "Stage20": scene = Stage20Scene.Build; break;
				case "Stage21": scene = Stage21Scene.Build; break;
				case "Stage22": scene = Stage22Scene.Build; break;
				case "Stage23": scene = Stage23Scene.Build; break;
				case "Stage24": scene = Stage24Scene.Build; break;
				case "Stage25": scene = Stage25Scene.Build; break;
				default: return null;
			}
			return () =>
			{
				if (!persistent)
				{
					BuildPersistent();
					persistent = true;
				}
				NewScene();
				scene();
			};
		}

		static void BuildPersistent()
		{
			FadeManager fade = Obj<FadeManager>("FadeManager");
			UISprite cover = Obj<UISprite>("フェード", fade.gameObject);
			MakeBlocker(cover.gameObject, -100f);
			Set(fade, "cover", cover);
			Set(fade, "nowloading", Label("NowLoading", fade.gameObject, "NOW LOADING"));
			Set(fade, "loading", Obj("ロード中", fade.gameObject));
			Set(fade, "boku", Obj("ぼくのアニメ", fade.gameObject));

			LoadingAnimation loading = Obj<LoadingAnimation>("LoadingAnimation");
			AnimatedAlpha cover1 = Obj<UISprite>("ロードカバー1", loading.gameObject, false).gameObject.AddComponent<AnimatedAlpha>();
			AnimatedAlpha cover2 = Obj<UISprite>("ロードカバー2", loading.gameObject, false).gameObject.AddComponent<AnimatedAlpha>();
			Set(loading, "objs", new[] { cover1, cover2 });

			Add<DontDestroyObj>(Obj<AudioController>("AudioController").gameObject);
			Obj<AdManager>("AdManager");
		}
	}
}
