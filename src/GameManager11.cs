/*
 * Runs a home stage in which the player takes a cutter, cuts the tape off a box, collects the
 * medicine chest and picture inside, and unlocks the chest through a keypad to clear the stage.
 * Session flags carry progress between handlers: "カッターゲット" is set by OnCutter and read by
 * OnTextOkatyan, the cutter item flag gates OnPackingTape, and "解錠" is set by PanelCheck and read
 * by OnUpMedicineChest. Init looks up the tape and the two in-box objects once, and the box
 * handlers choose their texts from whether those objects are still active.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameManager11 : BaseGameManager
{
	/// <summary>
	/// Index 0 is the closed box and index 1 the open one. Init's add order fixes this, and
	/// OnUpBaggageBox passes them to ActiveChange in that order.
	/// </summary>
	private List<GameObject> baggageboxs = new List<GameObject>();
	private GameObject packingtape;
	private GameObject inmedicinechest;
	private GameObject inpicture;
	/// <summary>
	/// Expected keypad values, which PanelCheck passes to ListIntEqual together with the player's
	/// input.
	/// </summary>
	private List<int> answers = new List<int>(){ 1, 3, 0, 2 };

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

		baggageboxs.Add (UpScreenGroup.GetUpObject ("BaggageBoxClose"));
		baggageboxs.Add (UpScreenGroup.GetUpObject ("BaggageBoxOpen"));

		packingtape = UpScreenGroup.GetUpObject ("PackingTape");
		inmedicinechest = UpScreenGroup.GetUpObject ("InMedicineChest");
		inpicture = UpScreenGroup.GetUpObject ("InPicture");

		yield return null;
	}

	protected override IEnumerator IFade ()
	{
		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);
		GetStageGroup.IsObjColl = true;
		yield return StartCoroutine (base.IFade ());

		// The ad calls are skipped when no AdManager instance exists, so the stage still starts
		// without one.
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
		GetUpScreen.SelectUpScreenClose (string.Empty);
		GetUpScreen.OnUpScreenName ("Medicine", true);
		AudioController.Play ("アップ");
		yield return AddToStartStageTextSend ("ステージクリア", 0.02f, true, true);
		GetStageClear.EventStart ();
	}

	public override void ItemUpScreen (ItemBox itembox)
	{
		base.ItemUpScreen (itembox);

		if (itembox.ItemName.Contains ("カッター")) {
			AddToStartStageTextSend ("Cutter", "カッターアップ", 0.02f, false, true);
		} else if (itembox.ItemName.Contains ("薬箱")) {
			AddToStartStageTextSend ("MedicineChest", "薬箱アップ", 0.02f, false, true);
		} else if (itembox.ItemName.Contains ("絵")) {
			AddToStartStageTextSend ("Picture", "絵アップ", 0.02f, false, true);
		}
	}

	public override void OnTextOkatyan ()
	{
		AudioController.Play ("アップ");
		if (!Session.GetBoolean ("カッターゲット")) {
			AddToStartStageTextSend ("カッターゲットする前", 0.02f, false, true);
		} else {
			AddToStartStageTextSend ("カッターゲット", 0.02f, false, true);
		}
	}

	public void OnBaggageBox ()
	{
		// The closed-box text is used while the tape still shows. After OnPackingTape hides the
		// tape, the opened-box text is used instead.
		string boxtag = packingtape.activeSelf ? "箱アップ" : "箱開いたアップ";
		// Once both objects have been taken, the common text keyed "なにもない" replaces the box text.
		if (inmedicinechest.activeSelf || inpicture.activeSelf) {
			AddToStartStageTextSend ("BaggageBox", boxtag, 0.02f, false, true);
		} else {
			AddToStartCommonTextSend ("なにもない", 0.02f, false, true);
		}
		GetUpScreen.OnUpScreenName ("BaggageBox", true);
	}

	public void OnUpBaggageBox ()
	{
		// Taps on the close-up box do nothing until the tape is removed. After that, each tap
		// calls ActiveChange with the closed box and then the open box.
		if (!packingtape.activeSelf) {
			ActiveChange (baggageboxs [0], baggageboxs [1]);
			if (!inmedicinechest.activeSelf && !inpicture.activeSelf) {
				AddToStartCommonTextSend ("なにもない", 0.02f, false, true);
			} else {
				AddToStartStageTextSend ("BaggageBox", "箱開いたアップ", 0.02f, false, true);
			}
		}
	}

	public void OnPackingTape ()
	{
		// Runs only while the cutter item is held. The item is then used up and the tape hidden,
		// which changes the texts that OnBaggageBox and OnUpBaggageBox choose.
		if (Session.GetBoolean ("アイテム(カッター)")) {
			GetItem.ItemUsed (new string[] { "アイテム(カッター)" });
			packingtape.SetActive (false);
			AudioController.Play ("アップ");
			AddToStartStageTextSend ("ガムテープを剥がす", 0.02f, false, true);
		}
	}

	public void OnCutter (GameObject cutter)
	{
		// Sets the flag that OnTextOkatyan reads to switch to its after-cutter text.
		Session.SetBoolean ("カッターゲット", true);
		cutter.SetActive (false);
		GetItem.OnItemGetTwoString ("アイテム(カッター)", "Cutter", true);
		AddToStartStageTextSend ("カッターを取る", 0.02f, false, true);
		GetUpScreen.OnUpScreenName ("Cutter", false);
	}

	public void OnInMedicineChest ()
	{
		// The object is hidden before the check so that the test below counts this pickup. If the
		// picture was already taken, both objects are now inactive and the box's "UpBaggageBox"
		// text entry is changed to the common empty text.
		inmedicinechest.SetActive (false);
		if (!inmedicinechest.activeSelf && !inpicture.activeSelf) {
			uptext ["UpBaggageBox"] = "なにもない_common";
			AddTextSend ("なにもない", GetCommonTextSend ("なにもない", 0.02f, false, true));
		}
		GetItem.OnItemGetTwoString ("アイテム(薬箱)", "MedicineChest", true);
		AddToStartStageTextSend ("MedicineChest", "薬箱アップ", 0.02f, false, true);
		GetUpScreen.OnUpScreenName ("MedicineChest", false);
	}

	public void OnInPicture ()
	{
		inpicture.SetActive (false);
		if (!inmedicinechest.activeSelf && !inpicture.activeSelf) {
			uptext ["UpBaggageBox"] = "なにもない_common";
			AddTextSend ("なにもない", GetCommonTextSend ("なにもない", 0.02f, false, true));
		}
		GetItem.OnItemGetTwoString ("アイテム(絵)", "Picture", true);
		AddToStartStageTextSend ("Picture", "絵アップ", 0.02f, false, true);
		GetUpScreen.OnUpScreenName ("Picture", false);
	}

	public void OnUpMedicineChest ()
	{
		// Until PanelCheck sets "解錠", a tap opens the keypad close-up. Afterwards the same tap
		// runs the clear sequence.
		if (!Session.GetBoolean ("解錠")) {
			AddToStartCommonTextSend ("MedicineChestPanel", "テンキーアップ", 0.02f, false, true);
			GetUpScreen.OnUpScreenName ("MedicineChestPanel", true);
		} else {
			StartCoroutine (IStageClear ());
		}
	}

	public bool PanelCheck (List<int> counts)
	{
		// A match sets "解錠" and plays the correct sound and text, while a mismatch only plays the
		// switch sound. The result is returned to the caller.
		bool OK = MyExtention.ListIntEqual (counts, answers);
		if (OK) {
			Session.SetBoolean ("解錠", true);
			AudioController.Play ("正解");
			AddToStartCommonTextSend ("テンキー正解", 0.02f, false, true);
		} else {
			AudioController.Play ("テンキー切り替え");
		}
		return OK;
	}
}
