// The StageSelect scene: the Stage01 button (its label, lock filter and flower), which StageSelect
// copies once for every stage in the scene list, and the way back to Title.
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class StageSelectScene
	{
		public static void Build()
		{
			StageSelect.StageSelect select = Obj<StageSelect.StageSelect>("StageSelect");
			Button("タイトルへ", select.gameObject, ZStage, select.OnTitle);

			UIGrid grid = Obj<UIGrid>("Stages", select.gameObject);
			grid.cellWidth = 120;
			grid.cellHeight = 120;
			grid.maxPerLine = 5;

			GameObject stage01 = Obj("Stage01", grid.gameObject);
			stage01.AddComponent<BoxCollider2D>().size = new Vector2(100, 100);
			Add<UISprite>(stage01);
			StageSelect.SceneLabel label = Add<StageSelect.SceneLabel>(stage01);
			stage01.AddComponent<UIButton>().onClick.Add(new EventDelegate(label, "OnScene"));
			Set(label, "number_label", Label("番号", stage01));
			Set(label, "grayfilter", Obj("グレー", stage01, false));
			Set(label, "flower", Obj("花", stage01, false));

			Set(select, "stage", grid.transform);
			Set(select, "stage01", label);
		}
	}
}
