// Stage12: three medicines, two of each, go into three bags at the entrance; each bag must hold
// two different ones (bag 1: 1+2, bag 2: 1+3, bag 3: 2+3).
using System.Linq;
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage12Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager12>();
			GameManager12 m = (GameManager12)scene.Manager;
			scene.Thing("玄関", "薬の袋", o => m.OnMedicineBag());

			//袋3つ（それぞれ薬を置く所が6つ）
			GameObject up = scene.Up("MedicineBag");
			System.Action[] taps = { m.OnMedicineBag1, m.OnMedicineBag2, m.OnMedicineBag3 };
			for (int i = 0; i < taps.Length; i++)
			{
				MedicineBag bag = Add<MedicineBag>(scene.UpThing(up, "MedicineBag" + (i + 1), taps[i]));
				GameObject points = Obj("置く所", bag.gameObject);
				for (int j = 1; j <= 6; j++) Obj("所" + j, points);
				Set(bag, "target", points.transform);
			}
			//袋に入れた薬の絵（名前順に2つずつ、薬1から）
			GameObject body = Obj("MedicineBody", up);
			for (int i = 1; i <= 3; i++) for (int j = 1; j <= 2; j++) Obj("薬" + i + "の" + j, body, false);
			Set(m, "medicine_labels", Enumerable.Range(1, 3).Select(i => Label("薬" + i + "の残り", up)));
			for (int i = 1; i <= 3; i++) scene.Up("Medicine" + i);
			scene.Finish();
		}
	}
}
