/*
 * Runs a living-room stage whose puzzle asks for a bus time typed into a text input. Progress
 * rides on session flags: the first tap on the mother grants the 100-yen item, using that item on
 * the wallet sets 100円を入れる, and only then does OnShop fall through to the base shop behavior. The
 * wallet comes from a bag whose fastener toggles between two objects, and a matching answer in
 * OnAnswerOK closes the up-screens and runs the clear text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ゲームの管理するクラス.
/// </summary>
public class GameManager09 : BaseGameManager
{
	[SerializeField]
	private GameObject bag;

	/// <summary>
	/// Open and closed fastener objects at indexes 0 and 1; fasteners[0] being active is read as
	/// the bag being open.
	/// </summary>
	private List<GameObject> fasteners = new List<GameObject>();

	private UIInput ui_input;

	private GameObject ok_button;

	private GameObject inwallet;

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
		fasteners.Add(UpScreenGroup.GetUpObject("FastenerOpen"));
		fasteners.Add(UpScreenGroup.GetUpObject("FastenerClose"));
		inwallet = UpScreenGroup.GetUpObject("InWallet");
		ui_input = UpScreenGroup.GetUpObject("TimeTableInput").GetComponent<UIInput>();
		ok_button = UpScreenGroup.GetUpObject("AnswerOK");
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
		StartCoroutine(IEventStrat());
	}

	private IEnumerator IEventStrat()
	{
		var data = GetStageText.GetText("ステージ開始イベント");
		yield return AddToStartStageTextSend(data, "ステージ開始イベント", 0.02f, true, true);
	}

	private IEnumerator IStageClear()
	{
		// The 0.2 second wait comes before every up-screen is closed, and the clear event starts
		// only once the yielded text send resumes the coroutine.
		yield return new WaitForSeconds(0.2f);
		GetUpScreen.AllUpScreenClose();
		AudioController.Play("アップ");
		yield return AddToStartStageTextSend("ステージクリア", sendtime:0.02f, isend_uicoll:true, is_closebutton:true);
		GetStageClear.EventStart(null);
	}

	public override void ItemUpScreen(ItemBox itembox)
	{
		base.ItemUpScreen(itembox);

		if(itembox.ItemName.Contains("100円"))
		{
			AddToStartStageTextSend("Money100yen", "１００円アップ", 0.02f, is_closebutton:true);
		}
		else if(itembox.ItemName.Contains("財布"))
		{
			AddToStartStageTextSend("Wallet", "お財布アップ", 0.02f, is_closebutton:true);
		}
	}

	/// <summary>
	/// Checks its gates in order: without the mother flag the mother's text plays, with it but
	/// before the coin is in the wallet a warning text plays, and only with both does the base shop
	/// behavior run.
	/// </summary>
	public override void OnShop()
	{
		if(!Session.GetBoolean("おかあちゃん1回目", false))
		{
			AudioController.Play("アップ");
			AddToStartStageTextSend("フラグ前おかあちゃん", 0.02f, is_closebutton:true);
		}
		else if(!Session.GetBoolean("100円を入れる", false))
		{
			AudioController.Play("アップ");
			AddToStartStageTextSend("お財布に１００円入れずに外へ出ようとする", 0.02f, is_closebutton:true);
		}
		else base.OnShop();
	}

	public override void OnTextOkatyan()
	{
		AudioController.Play("タイトルのぼくをタップ");
		if (!Session.GetBoolean("おかあちゃん1回目", false))
		{
			Session.SetBoolean("おかあちゃん1回目", true);
			var data = GetStageText.GetText("おかあちゃんタップ１回目");
			// The item grant and the 100-yen up-screen are attached to the first text line, so
			// they fire when that line starts rather than right away; data must hold at least one
			// line.
			data[0].LinestartAction = () =>
			{
				GetItem.OnItemGetTwoString("アイテム(100円)", "Money100yen");
				GetUpScreen.OnUpScreenName("Money100yen", true);
			};
			AddToStartStageTextSend(data, "おかあちゃんタップ１回目", 0.02f, is_closebutton:true);
		}
		else
		{
			AddToStartStageTextSend("おかあちゃんタップ２回目以降", 0.02f, is_closebutton:true);
		}

	}

	public override void OnTextYaoya()
	{
		AudioController.Play("タイトルのぼくをタップ");
		if(!Session.GetBoolean("八百屋1回目", false))
		{
			Session.SetBoolean("八百屋1回目", true);
			AddToStartStageTextSend("八百屋のおじさんタップ１回目", 0.02f, true, true);
		}
		else
		{
			var data = GetStageText.GetText("八百屋のおじさんタップ２回目以降");
			data[0].LineendAction = () =>
			{
				GetUpScreen.OnUpScreenName("TimeTableInput", true);
			};
			AddToStartStageTextSend("八百屋のおじさんタップ２回目以降", 0.02f, true, true);
		}
	}
	#endregion

	#region アイテム毎の処理
	public void OnBaginWallet()
	{
		var tag = string.Format("バッグ{0}アップ", fasteners[0].activeSelf ? "開いた" : "閉まってる");
		AddToStartStageTextSend("BaginWallet", tag, 0.02f, is_closebutton:true);
		GetUpScreen.OnUpScreenName("BaginWallet", true);
	}

	public void OnBaginWalletFastener()
	{
		ActiveChange(fasteners[0], fasteners[1]);
		// The tag is built after the toggle, so the text describes the state the bag has just been
		// put into.
		var tag = string.Format("バッグ{0}アップ", fasteners[0].activeSelf ? "開いた" : "閉まってる");
		AddToStartStageTextSend("BaginWallet", tag, 0.02f, is_closebutton:true);
	}

	public void OnWallet()
	{
		// Turning off the bag and fastener colliders stops the bag from being opened or tapped
		// again once the wallet is taken.
		bag.collider2D.enabled = false;
		inwallet.SetActive(false);
		fasteners.ForEach(item => item.collider2D.enabled = false);
		GetItem.OnItemGetTwoString("アイテム(財布)", "Wallet");
		AddToStartStageTextSend("Wallet", "お財布アップ", 0.02f, is_closebutton:true);
		GetUpScreen.SelectUpScreenClose(string.Empty);
		GetUpScreen.OnUpScreenName("Wallet", true);
	}

	public void OnUpWallet()
	{
		// Requires the session flag named after the 100-yen item; without it, tapping the wallet
		// does nothing.
		if(Session.GetBoolean("アイテム(100円)", false))
		{
			AudioController.Play("アップ");
			Session.SetBoolean("100円を入れる", true);
			GetItem.ItemUsed("アイテム(100円)");
			AddToStartStageTextSend("お財布に１００円を入れる", 0.02f, is_closebutton:true);
			GetUpScreen.AllUpScreenClose();
			// Object collisions are turned back on after the up-screens close so the stage can be
			// tapped again.
			GetStageGroup.IsObjColl = true;
		}
	}

	public void OnTimeTable()
	{
		AddToStartStageTextSend("TimeTable", "バス停アップ", 0.02f, is_closebutton:true);
		GetUpScreen.OnUpScreenName("TimeTable", true);
	}
	#endregion

	#region 解答 OK ボタン処理
	public void OnAnswerOK()
	{
		// Full-width 1, 3, 0 and colon are turned into ASCII first so that full-width input matches
		// the ASCII answers.
		var answer = ui_input.value.Replace("１", "1").Replace("３", "3").Replace("０", "0").Replace("：", ":");
		if(answer.MultipleContains("13時10分", "13:10", "十三時十分", "1310", "一時十分", "110", "1:10"))
		{
			// Both colliders are disabled so a correct answer cannot be submitted a second time
			// while IStageClear runs.
			ui_input.collider2D.enabled = false;
			ok_button.collider2D.enabled = false;
			StartCoroutine(IStageClear());
		}
		else
		{
			AudioController.Play("アップ");
			AddToStartStageTextSend("バスの時間不正解", 0.02f, is_closebutton:true);
		}
	}
	#endregion
}
