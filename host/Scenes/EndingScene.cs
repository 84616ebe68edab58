// The Ending scene: three pages that fade in and out in turn, then the "how was it?" popup (review
// or report) the first time, or the buttons to Title and the LINE stamps.
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class EndingScene
	{
		public static void Build()
		{
			Ending ending = Obj<Ending>("Ending");
			GameObject root = ending.gameObject;

			GameObject pages = Obj("Pages", root);
			for (int i = 1; i <= 3; i++) Obj<UI2DSprite>("エンディング" + i, pages);
			Set(ending, "pageobj", pages.transform);
			Set(ending, "ani_curve", AnimationCurve.Linear(0, 0, 1, 1));

			GameObject popup = Blocker("ポップアップ", root, -1f, false);
			TweenScale scale = Add<TweenScale>(popup);
			scale.enabled = false;
			GameObject howwas = Obj("どうでしたか", popup);
			Button("Yes", howwas, -1.1f, () => ending.OnHowWas("Yes"));
			Button("No", howwas, -1.1f, () => ending.OnHowWas("No"));
			GameObject review = Obj("レビューのお願い", popup, false);
			Button("Yes", review, -1.1f, () => ending.OnReview("Yes"));
			Button("No", review, -1.1f, () => ending.OnReview("No"));
			GameObject report = Obj("ご意見のお願い", popup, false);
			Button("Yes", report, -1.1f, () => ending.OnReport("Yes"));
			Button("No", report, -1.1f, () => ending.OnReport("No"));
			Set(ending, "popup", Fields("body", popup, "scale", scale, "popupobj", howwas, "reviewobj", review, "reportobj", report));

			GameObject buttons = Obj("ボタン", root, false);
			Button("タイトルへ", buttons, ZStage, ending.OnTitle);
			Button("LINEスタンプ", buttons, ZStage, ending.OnLineStamp);
			Set(ending, "buttons", buttons);
		}
	}
}
