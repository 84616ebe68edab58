// Stage24: the errand in the shopping street. The door leads out once mother has been talked to;
// after the drug-store girl (who then fades away) and the greengrocer or the fishmonger, the word
// lock on the key holder opens with キレイ (the mirror is the hint). The clear plays the stage's own
// ending pages, which lead to Stage25.
using System;
using System.Linq;
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage24Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager24>();
			GameManager24 m = (GameManager24)scene.Manager;

			//商店街の鏡、卵、鍵ホルダー
			scene.Thing("薬屋さん", "鏡", o => m.OnMirror());
			scene.Thing("八百屋さん", "卵", o => m.OnEgg());
			scene.Thing("商店街通り", "鍵ホルダー", o => m.OnLockKey());

			//アップ画面
			scene.Up("Mirror");
			GameObject lockkey = scene.Up("LockKey");
			Obj("KeyClose", lockkey);
			Obj("KeyOpen", lockkey, false);
			scene.UpThing(lockkey, "テンキー", m.OnLockPanel);
			GameObject panel = scene.Up("LockPanel");
			StageScene.Deco(panel);
			Tappable(Obj<UIInput>("LockPanelInput", panel).gameObject, panel.transform.position.z - 0.005f);
			scene.UpThing(panel, "OK", m.OnAnswerOK);
			scene.Up("Egg");
			scene.Finish();

			//薬屋のお姉ちゃんは消えていく
			GameObject girl = StageGroup.GetStageObject("薬屋さん");
			TweenPosition pos = Add<TweenPosition>(girl);
			pos.from = pos.to = girl.transform.localPosition;
			TweenColor color = Add<TweenColor>(girl);
			color.to = Color.clear;
			pos.enabled = color.enabled = false;
			pos.SetOnFinished(m.KusuriyaTweenFinish);
			Set(m, "kusuriya", Fields("transform", girl.transform, "pos", pos, "color", color));

			Set(m, "ending", Pages(scene.UI, "エンディング", 9, m.OnPageNext, m.PageTweenFinish, m.EndingEnd));
		}

		/// <summary>The pages shown after the clear (24's ending, 25's result): each page's fade-in brings back the next button; the close button ends them.</summary>
		internal static object[] Pages(GameObject ui, string name, int count, Action next, Action finish, Action end)
		{
			GameObject body = Blocker(name, ui, ZClear, false);
			GameObject[] pages = Enumerable.Range(1, count).Select(i => Add<Page>(Obj<UISprite>(name + i, body, false).gameObject).gameObject).ToArray();
			foreach (GameObject page in pages) Add<TweenAlpha>(page).SetOnFinished(() => finish());
			GameObject close = Button(name + "を閉じる", body, ZClear - 0.1f, end);
			return Fields("body", body, "pages", pages, "buttons", new[] { Button("次のページ", body, ZClear - 0.1f, next, false) },
				"closelabels", new[] { Label("スキップ", close, "スキップ").gameObject, Label("とじる", close, "とじる", false).gameObject });
		}
	}
}
