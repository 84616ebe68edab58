// Stage11: a taped box at the entrance. The kitchen cutter cuts the tape, the box holds a picture
// and a medicine chest, and the chest's four meters (1-3-0-2) unlock it.
using System.Linq;
using UnityEngine;
using static GameHost.Build;

namespace GameHost
{
	public static class Stage11Scene
	{
		public static void Build()
		{
			StageScene scene = StageScene.Build<GameManager11>();
			GameManager11 m = (GameManager11)scene.Manager;
			scene.Thing("玄関", "段ボール箱", o => m.OnBaggageBox());
			scene.Thing("台所", "カッター", m.OnCutter);

			//段ボール箱（閉じた箱とテープ、開いた箱と中身）
			GameObject box = scene.Up("BaggageBox");
			scene.UpThing(box, "BaggageBoxClose", m.OnUpBaggageBox);
			scene.UpThing(box, "PackingTape", m.OnPackingTape);
			GameObject open = Obj("BaggageBoxOpen", box, false);
			open.transform.position = box.transform.position;
			scene.UpThing(open, "InMedicineChest", m.OnInMedicineChest);
			scene.UpThing(open, "InPicture", m.OnInPicture);
			scene.Up("Cutter");
			scene.Up("Picture");
			scene.UpThing(scene.Up("MedicineChest"), "薬箱の錠", m.OnUpMedicineChest);

			//薬箱の錠（メーター4つ、目盛りの高さ4段）
			GameObject lockpanel = scene.Up("MedicineChestPanel");
			PanelStage11 meters = Add<PanelStage11>(lockpanel);
			Set(meters, "icons", Enumerable.Range(1, 4).Select(i =>
			{
				string name = "MeterPanel" + i;
				return Obj("目盛り" + i, scene.UpThing(lockpanel, name, () => meters.OnMeterIcon(name))).transform;
			}));
			Set(meters, "targets", Enumerable.Range(0, 4).Select(i =>
			{
				GameObject step = Obj("高さ" + i, lockpanel);
				step.transform.localPosition = new Vector3(0, 10 * i, 0);
				return step.transform;
			}));
			scene.Up("Medicine");
			scene.Finish();
		}
	}
}
