/*
 * Runs a stage in which three medicines, two pieces each, must be split among three bags in a
 * fixed combination. Init hands out the three medicine items, sets the remaining-count labels to
 * 2, gathers the bags and pairs up the piece transforms under "MedicineBody". Every tap on a bag
 * goes through Check. Check places one piece of the first held medicine into that bag and records
 * the medicine in the bag's Type bit field. Once all six pieces are placed, it either clears the
 * stage or resets everything for another try.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameManager12 : BaseGameManager
{
	/// <summary>
	/// One label per medicine, by medicine index, showing how many of its pieces are still
	/// unplaced.
	/// </summary>
	[SerializeField] private List<UILabel> medicine_labels;
	private List<MedicineBag> medicinebags = new List<MedicineBag>();
	/// <summary>
	/// medicines[i] holds the two piece transforms for medicine i+1, as paired in Init.
	/// </summary>
	private List<List<Transform>> medicines = new List<List<Transform>>();
	/// <summary>
	/// Pieces placed so far for each medicine, from 0 to 2. Init always adds three entries, even
	/// when a bag lookup fails.
	/// </summary>
	private List<int> medic_counts = new List<int>();
	/// <summary>
	/// Expected Type for each bag, in bag order. Each medicine sets one hex digit (0x001, 0x010 or
	/// 0x100 in Check). So bag 1 must hold exactly medicines 1 and 2, bag 2 medicines 1 and 3, and
	/// bag 3 medicines 2 and 3.
	/// </summary>
	private List<int> answers = new List<int>() {
		0x011,
		0x101,
		0x110
	};
	private int tapcount;

	[ContextMenu ("Cache")]
	private void Cache ()
	{
		base.Cache ();
	}

	protected override IEnumerator Init ()
	{
		GetStageGroup.SetLocation ("自宅");
		GetStageGroup.ActiveStage ("玄関");
		window.Init (TweenWindow.State.Close);

		GetItem.OnItemGetTwoString ("アイテム(薬1)", "Medicine1", false);
		GetItem.OnItemGetTwoString ("アイテム(薬2)", "Medicine2", false);
		GetItem.OnItemGetTwoString ("アイテム(薬3)", "Medicine3", false);

		medicine_labels.ForEach (item => {
			item.text = "2";
		});

		for (int i=1; i<=3; i++) {
			var tag = PublicMethod.StringBuild ("MedicineBag", i);
			var medic = UpScreenGroup.GetUpObject (tag).GetComponent <MedicineBag> ();
			if (medic != null) {
				medic.Init ();
				medicinebags.Add (medic);
			}
			medic_counts.Add (0);
		}
		var body = UpScreenGroup.GetUpObject ("MedicineBody").transform;
		var count = 0;
		var pair = new List<Transform> ();
		// Children sorted by name are grouped two at a time, so the first two become medicine 1's
		// pieces, the next two medicine 2's, and so on. A leftover odd child is never added. The
		// names must sort by medicine for these indices to match medic_counts.
		foreach (var child in from Transform t in body orderby t.name select t) {
			pair.Add (child);
			count++;
			if (count % 2 == 0) {
				count = 0;
				medicines.Add (pair);
				pair = new List<Transform> ();
			}
		}
		yield return null;
	}

	protected override IEnumerator IFade ()
	{
		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);
		GetStageGroup.IsObjColl = true;
		yield return StartCoroutine (base.IFade ());

		if (Singleton<AdManager>.Instance != null) {	// 添付画像(xl)[バナー広告] 
			Singleton<AdManager>.Instance.BannerShow ("上段バナー");
			Singleton<AdManager>.Instance.BannerShow ("下段バナー");
		}

		if (Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.IconShow ();
		}

		StartCoroutine (IEventStrat ());
	}

	IEnumerator IEventStrat ()
	{
		var data = GetStageText.GetText ("ステージ開始イベント");
		yield return AddToStartStageTextSend (data, "ステージ開始イベント", 0.02f, true, true);
	}

	IEnumerator IStageClear ()
	{
		yield return AddToStartStageTextSend ("ステージクリア", 0.02f, true, true);
		GetStageClear.EventStart ();
	}

	public override void ItemUpScreen (ItemBox itembox)
	{
		base.ItemUpScreen (itembox);

		if (itembox.ItemName.Contains ("薬1")) {
			AddToStartStageTextSend ("Medicine1", "薬アップ３つ共通", 0.02f, false, true);
		} else if (itembox.ItemName.Contains ("薬2")) {
			AddToStartStageTextSend ("Medicine2", "薬アップ３つ共通", 0.02f, false, true);
		} else if (itembox.ItemName.Contains ("薬3")) {
			AddToStartStageTextSend ("Medicine3", "薬アップ３つ共通", 0.02f, false, true);
		}
	}

	public void OnMedicineBag ()
	{
		AddToStartStageTextSend ("MedicineBag", "袋アップ", 0.02f, false, true);
		GetUpScreen.OnUpScreenName ("MedicineBag", true);
	}

	public void OnMedicineBag1 ()
	{
		Check (0);
	}

	public void OnMedicineBag2 ()
	{
		Check (1);
	}

	public void OnMedicineBag3 ()
	{
		Check (2);
	}

	void Check (int bagid)
	{
		// Picks the first held medicine in the order 1, 2, 3. A medicine's item is used up after
		// its second piece, so later taps move on to the next medicine.
		int itemid = -1;
		int bit = 0;
		if (Session.GetBoolean ("アイテム(薬1)")) {
			itemid = 0;
			bit = 0x001;
		} else if (Session.GetBoolean ("アイテム(薬2)")) {
			itemid = 1;
			bit = 0x010;
		} else if (Session.GetBoolean ("アイテム(薬3)")) {
			itemid = 2;
			bit = 0x100;
		}
		if (itemid < 0) {
			//道具を持っていない
			return;
		}
		// A bag takes at most six pieces and a medicine at most two. The bag's Count picks the
		// next placement point, so its Points must have at least six entries. Example: placing
		// medicine 2's second piece into a bag already holding one piece uses point 1, sets Type
		// |= 0x010 and drops that label to 0.
		if (medicinebags [bagid].Count < 6 && medic_counts [itemid] < 2) {
			int pointid = medicinebags [bagid].Count;
			int pieceid = medic_counts [itemid];
			medicines [itemid] [pieceid].position = medicinebags [bagid].Points [pointid].position;
			medicines [itemid] [pieceid].SetActive (true);
			medic_counts [itemid]++;
			medicinebags [bagid].Count++;
			medicinebags [bagid].Type |= bit;
			medicine_labels [itemid].text = (2 - medic_counts [itemid]).ToString ();
			AudioController.Play ("タップ");
			if (medic_counts [itemid] >= 2) {
				var itemtag = PublicMethod.StringBuild ("アイテム(薬", itemid + 1, ")");
				GetItem.ItemUsed (new string[] { itemtag });
				medicine_labels [itemid].enabled = false;
			}
		}
		// The layout is judged only after every medicine has both of its pieces placed.
		bool isallplaced = true;
		for (int i = 0; i < medic_counts.Count; i++) {
			isallplaced &= medic_counts [i] >= 2;
		}
		if (!isallplaced) {
			//すべての薬数が容量を満たしていない
			return;
		}
		var types = medicinebags.Select (item => item.Type).ToList ();
		bool isanswer = MyExtention.ListIntEqual (types, answers);
		if (isanswer) {
			// Bag colliders are disabled before the clear sequence starts.
			medicinebags.ForEach (item => {
				item.collider2D.enabled = false;
			});
			AudioController.Play ("正解");
			StartCoroutine (IStageClear ());
		} else {
			//全体の容量をクリア
			for (int i = 0; i < medic_counts.Count; i++) {
				medic_counts [i] = 0;
			}
			medicinebags.ForEach (item => {
				item.Reset ();
			});

			medicine_labels.ForEach (item => {
				item.text = "2";
				item.enabled = true;
			});
			medicines.ForEach (item => {
				item.ForEach (obj => {
					obj.SetActive (false);
				});
			});
			GetItem.OnItemGetTwoString ("アイテム(薬1)", "Medicine1", false);
			GetItem.OnItemGetTwoString ("アイテム(薬2)", "Medicine2", false);
			GetItem.OnItemGetTwoString ("アイテム(薬3)", "Medicine3", false);
			AudioController.Play ("不正解");
			AddToStartStageTextSend ("違った時", 0.02f, false, true);
		}
	}
}
