/*
 * Moves a row of meter icons, each stepping through a set of target heights. After each step the
 * counts go to GameManager11.PanelCheck, and once it reports the puzzle solved, every icon's
 * parent collider is disabled.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PanelStage11 : MonoBehaviour {

	[SerializeField]
	List<Transform> icons;

	[SerializeField]
	List<Transform> targets;

	List<int> counts = new List<int>();

	GameManager11 manager;

	void Start () {
		manager = Singleton<BaseGameManager>.Instance.gameObject.GetComponent<GameManager11>();

		// Every icon starts at the height of targets[0] with count 0; icons and counts share the
		// same indices.
		for(int i = 0; i < icons.Count; i++) {
			Vector3 pos = icons[i].position;
			pos.y = targets[0].position.y;
			icons[i].position = pos;
			counts.Add(0);
		}

	}


	/// <summary>
	/// 知ってる?　の矢印
	/// </summary>
	/// <param name="objname">Objname.</param>
	public void OnMeterIcon(string objname) {

		//クリック時の処理
		int id = 0;
		// An object named "MeterPanel3" parses to 3, which becomes index 2.
		int.TryParse(objname.Replace("MeterPanel", string.Empty), out id);
		id -= 1;
		// Counters wrap within targets.Count, as each count is a target index.
		int next = counts[id] >= targets.Count - 1 ? 0 : counts[id] + 1;//現在のカウントより大きいかどうか
		counts[id] = next;

		// The icon moves only vertically, to the height of its new target; with 3 targets the
		// count runs 0, 1, 2, 0.
		Vector3 mpos = icons[id].position;
		mpos.y = targets[next].position.y;
		icons [id].position = mpos;

		bool isunsolved = true;

		// Without a GameManager11 the panel never counts as solved, so the colliders stay on.
		if(manager != null) {
			isunsolved = !(manager.PanelCheck(counts));
		}

		//パネルクリック以降、触れなくする
		if(!isunsolved) {
			icons.ForEach(item => item.parent.collider2D.enabled = false);
		}

	}

	public void CollOff() {
		//パネルクリック以降、触れなくする
		gameObject.collider2D.enabled = false;
	}

}
