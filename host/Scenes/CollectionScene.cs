// The Collection scene: an entry for each lottery prize with its lock overlay, the page of each
// ("Xの思い出") that slides in and out, and the buttons back to Title and stage select.
using System.Collections.Generic;
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class CollectionScene
	{
		public static readonly string[] Prizes = { "まぐろ", "ヨクルト", "おにく", "たまご", "ティッシュ" };

		public static void Build()
		{
			Collection collection = Obj<Collection>("Collection");
			GameObject root = collection.gameObject;

			GameObject entries = Obj("Entries", root);
			GameObject pages = Obj("Pages", root);
			foreach (string prize in Prizes)
			{
				string name = prize;
				GameObject entry = Button(name, entries, ZStage, () => collection.OnButton(name));
				CollectionButton button = Add<CollectionButton>(entry);
				Set(button, "flower", Obj("花", entry, false));
				//ロック中は前にあるロックがタップを止める
				GameObject locked = Obj("ロック", entry, false);
				locked.transform.localPosition = new Vector3(0, 0, -0.5f);
				locked.AddComponent<BoxCollider2D>().size = new Vector2(100, 100);
				Set(button, "buttonlock", locked);

				TweenPosition page = Obj<TweenPosition>(name + "の思い出", pages, false);
				page.enabled = false;
				page.from = new Vector3(0, -2000, 0);
				page.to = Vector3.zero;
				page.duration = 0.5f;
				page.SetOnFinished(collection.PageTweenFinish);
				Add<UI2DSprite>(page.gameObject);
				Add<Page>(page.gameObject);
			}

			GameObject pagebg = Blocker("ページ背景", root, -1f);
			GameObject back = Button("戻る", root, -1.2f, collection.OnBack, false);
			var uibuttons = new List<GameObject>
			{
				Button("タイトルへ", root, ZStage, collection.OnTitle),
				Button("ステージセレクトへ", root, ZStage, collection.OnSelect)
			};

			Set(collection, "button", entries.transform);
			Set(collection, "page", pages.transform);
			Set(collection, "page_bgcoll", pagebg);
			Set(collection, "uibuttons", uibuttons);
			Set(collection, "backbutton", back);
		}
	}
}
