// The Title scene: the opening pages with next and skip, the title body with its buttons, the boy
// whose ear can be tapped, and the promotional views.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class TitleScene
	{
		public static void Build()
		{
			TitleManager title = Obj<TitleManager>("TitleManager");
			GameObject root = title.gameObject;

			//オープニング
			GameObject opening = Obj("Opening", root);
			// The list keeps the pages in creation order, オープニング1 to 3.
			var pages = new List<GameObject>();
			for (int i = 1; i <= 3; i++)
			{
				UI2DSprite page = Obj<UI2DSprite>("オープニング" + i, opening, false);
				TweenAlpha tween = Add<TweenAlpha>(page.gameObject);
				tween.from = 0;
				tween.to = 1;
				// The fade-in of every page reports to the same PageTweenFinish handler.
				tween.SetOnFinished(title.PageTweenFinish);
				pages.Add(page.gameObject);
			}
			GameObject next = Button("次へ", opening, ZStage, title.OnPageNext, false);
			GameObject skip = Button("スキップ", opening, ZStage, title.OnSkip, false);
			GameObject tsuzuku = Label("つづく", opening, "つづく").gameObject;
			GameObject oshimai = Label("おしまい", opening, "おしまい", false).gameObject;
			// Fields pairs names with values, filling the opening's body, pages, buttons (next,
			// then skip) and closelabels (つづく, then おしまい).
			Set(title, "opening", Fields("body", opening, "pages", pages, "buttons", new[] { next, skip }, "closelabels", new[] { tsuzuku, oshimai }));

			//タイトル
			GameObject body = Obj("TitleBody", root);
			Button("スタート", body, ZStage, title.OnStart);
			Button("ステージセレクト", body, ZStage, title.OnSelect);
			GameObject collection = Button("コレクション", body, ZStage, title.OnCollection);
			Button("レビュー", body, ZStage, title.OnReview);
			Set(title, "title_body", body);
			// The NEW mark is a child of the collection button, so it moves with it and is hidden
			// whenever the button is inactive.
			Set(title, "notification", Obj("NEW", collection, false));
			Set(title, "arrows", new[] { Obj("ステージセレクト矢印", body, false), Obj("ステージセレクト矢印2", body, false) });
			Set(title, "osusume", Obj("おすすめ", body, false));

			//ぼく（耳をタップするとジャンプ）
			Animator anima = Obj<Animator>("ぼく", body);
			Set(title, "anima", anima);
			GameObject ear = Obj("ぼくの耳", anima.gameObject);
			Tappable(ear, ZStage);
			// The lambda captures ear, so Oasobi here and JumpFinish below receive the same ear
			// object.
			OnClick(ear, () => title.Oasobi(ear));
			JumpClip clip = Add<JumpClip>(anima.gameObject);
			clip.onend = () => title.JumpFinish(ear);

			//宣伝
			ActPackage package = Obj<ActPackage>("ActPackage", root);
			GameObject packagebody = Blocker("パッケージ紹介", package.gameObject, ZPrompt, false);
			Button("パッケージを閉じる", packagebody, ZPrompt - 0.1f, title.OnActPackageClose);
			Set(package, "body", packagebody);
			Set(title, "actpackage", package);

			AdEscapeBaner escape = Obj<AdEscapeBaner>("AdEscapeBaner", root);
			Set(escape, "body", Obj("脱出ゲームバナー", escape.gameObject, false));
			Set(title, "escape", escape);

			LineStampView stamp = Obj<LineStampView>("LineStampView", root);
			Set(stamp, "body", Obj("LINEスタンプ紹介", stamp.gameObject, false));
			Set(title, "stampview", stamp);
		}
	}

	/// <summary>
	/// The boy's jump clip, which the engine would play: a second after the animator's "ジャンプ"
	/// turns on, its end event fires.
	/// </summary>
	public class JumpClip : MonoBehaviour
	{
		/// <summary>
		/// TitleScene sets this to call title.JumpFinish with the ear.
		/// </summary>
		public System.Action onend;
		bool playing;

		void Update()
		{
			// Polls the animator's ジャンプ bool each frame. The playing flag keeps a single timer
			// running while the bool stays on.
			if (!playing && GetComponent<Animator>().GetBool("ジャンプ"))
			{
				playing = true;
				StartCoroutine(Play());
			}
		}

		IEnumerator Play()
		{
			yield return new WaitForSeconds(1f);
			// playing is cleared before onend runs, so if the bool is still on in the next frame,
			// another one-second round starts.
			playing = false;
			onend();
		}
	}
}
