using UnityEngine;
using System.Collections.Generic;

public class PanelStage4 : MonoBehaviour {

	[SerializeField]
	List<GameObject> lines;

	public int Count { get; private set; }

	void Start () {

	}

	/// <summary>
	/// 帰る家切り替え
	/// </summary>
	public void LineChange() {

		AudioController.Play ("テンキー切り替え");

		// Count starts at 0, so with 3 lines, successive presses give Count 1, 2, 0 and show two,
		// three, then one line.
		Count = Count >= lines.Count - 1 ? 0 : Count + 1;

		for(int i = 0; i < lines.Count; i++) {
			lines [i].SetActive (i <= Count);
		}

	}

	public void CollOff() {
		//パネルクリック以降、触れなくする
		gameObject.collider2D.enabled = false;
	}

}
