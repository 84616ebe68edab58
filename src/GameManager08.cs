/*
 * Runs one living-room stage: Init caches the up-screen school bag pair, the print sheet and three
 * print buttons, and IFade shows ads and starts the opening text. The session flag おかあちゃん1回目, set
 * by the first tap on the mother, changes the door text and unlocks the bag cover. Each print
 * button cycles a digit, and a match with answers clears the stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ゲームの管理するクラス.
/// </summary>
public class GameManager08 : BaseGameManager
{
	/// <summary>
	/// Stage-side school bag objects; indexes 0 and 1 are swapped as a pair by the cover tap, and
	/// index 2 is hidden when the print sheet is taken.
	/// </summary>
	[SerializeField]
	private List<GameObject> schoolbags;

	private GameObject printsheet;

	private List<GameObject> up_schoolbags = new List<GameObject>();

	private List<UISprite> print_buttons = new List<UISprite>();

	/// <summary>
	/// Current digit per print button, parallel to print_buttons; Init seeds each entry with 6.
	/// </summary>
	private List<int> tapcount = new List<int>();

	/// <summary>
	/// Target digits for the three buttons in order; compared with tapcount after every tap.
	/// </summary>
	private List<int> answers = new List<int>{ 6, 5, 4 };

	/// <summary>
	/// ContextMenu lets Cache be run from the component's Inspector menu in the editor.
	/// </summary>
	[ContextMenu("Cache")]
	private void Cache()
	{ 
		base.Cache();
	}

	#region 初期化処理
	protected override IEnumerator Init()
	{
		GetStageGroup.SetLocation("自宅");
		GetStageGroup.ActiveStage("居間");

		window.Init(TweenWindow.State.Close);
		up_schoolbags.Add(UpScreenGroup.GetUpObject("SchoolBagOpen"));
		up_schoolbags.Add(UpScreenGroup.GetUpObject("SchoolBagClose"));
		printsheet = UpScreenGroup.GetUpObject("PrintSheet");

		var buttontag = new string[]{"PrintButton1", "PrintButton2", "PrintButton3"};
		for (int i = 0; i < buttontag.Length; i++)
		{
			print_buttons.Add(UpScreenGroup.GetUpObject(buttontag[i]).GetComponent<UISprite>());
			tapcount.Add(6);
		}
		yield return null;
	}
	#endregion

	#region フェード開中の処理
	protected override IEnumerator IFade()
	{
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
		GetStageGroup.IsObjColl = true;
		yield return StartCoroutine(base.IFade());

		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.IconShow();
		}
		// Started without yield, so IFade finishes while the opening text is still playing.
		StartCoroutine(IEventStrat());
	}

	private IEnumerator IEventStrat()
	{
		var data = GetStageText.GetText("ステージ開始イベント");
		yield return AddToStartStageTextSend(data, "ステージ開始イベント", 0.02f, true, true);
	
	}

	private IEnumerator IStageClear()
	{
		yield return new WaitForSeconds(0.2f);
		GetUpScreen.AllUpScreenClose();
		yield return AddToStartStageTextSend("ステージクリア", sendtime:0.02f, isend_uicoll:true, is_closebutton:true);
		GetStageClear.EventStart(null);
	}

	public override void ItemUpScreen(ItemBox itembox)
	{
		base.ItemUpScreen(itembox);

		if(itembox.ItemName.Contains("プリント"))
		{
			AddToStartStageTextSend("PrintSheet", "プリントアップ", 0.02f, is_closebutton:true);
		}
	}

	public override void OnShop()
	{
		AudioController.Play("アップ");
		if(!Session.GetBoolean("おかあちゃん1回目", false))
		{
			AddToStartStageTextSend("フラグ前ドアタップ", 0.02f, is_closebutton:true);
		}
		else
		{
			AddToStartStageTextSend("フラグ後ドアタップ", 0.02f, is_closebutton:true);
		}
	}

	public override void OnTextOkatyan()
	{
		AudioController.Play("タイトルのぼくをタップ");
		if (!Session.GetBoolean("おかあちゃん1回目", false))
		{
			Session.SetBoolean("おかあちゃん1回目", true);
			AddToStartStageTextSend("おかあちゃんタップ１回目", 0.02f, isend_uicoll:true, is_closebutton:true);
		}
		else
		{
			AddToStartStageTextSend("おかあちゃんタップ２回目以降", 0.02f, is_closebutton:true);
		}
	}
	#endregion

	public void OnSchoolBag()
	{
		GetUpScreen.OnUpScreenName("SchoolBag", true);
		AddToStartStageTextSend("SchoolBag", "ランドセルアップ", 0.02f, is_closebutton:true);
	}

	/// <summary>
	/// Does nothing until the mother has been tapped once; after that each tap swaps the active
	/// object in both the stage pair and the up-screen pair.
	/// </summary>
	public void OnSchoolBagCover()
	{
		if (Session.GetBoolean("おかあちゃん1回目", false))
		{
			AudioController.Play("st8_ランドセル開閉");
			ActiveChange(schoolbags[0], schoolbags[1]);
			ActiveChange(up_schoolbags[0], up_schoolbags[1]);
		}
	}

	public void OnPrintSheet()
	{
		schoolbags[2].SetActive(false);
		printsheet.SetActive(false);
		GetItem.OnItemGetTwoString("アイテム(プリント)", "PrintSheet");
		GetUpScreen.OnUpScreenName("PrintSheet", false);
		AddToStartStageTextSend("プリントアップ", 0.02f, is_closebutton:true);
	}

	#region プリントボタン押下処理
	public void OnPrintButton1()
	{
		ButtonCheck(0);
	}

	public void OnPrintButton2()
	{
		ButtonCheck(1);
	}

	public void OnPrintButton3()
	{
		ButtonCheck(2);
	}

	private void ButtonCheck(int id)
	{
		// Digits cycle 1 to 9 and wrap back to 1. From the seeded 6, button 1 needs 9 taps to
		// return to 6, button 2 needs 8 taps to reach 5 and button 3 needs 7 taps to reach 4.
		var count = tapcount[id] >= 9 ? 1 : tapcount[id] + 1;
		print_buttons[id].spriteName = PublicMethod.StringBuild("st8_print_btn_", count);
		tapcount[id] = count;

		var is_same = MyExtention.ListIntEqual(tapcount, answers);
		if(is_same)
		{
			Session.SetBoolean("解錠", true);
			// Colliders are turned off so the solved buttons can no longer be tapped while the
			// clear sequence runs.
			print_buttons.ForEach(item => item.collider2D.enabled = false);
			AudioController.Play("正解");
			StartCoroutine(IStageClear());
		}
		else
		{
			AudioController.Play("テンキー切り替え");
		}
	}
	#endregion
}
