/*
 * Runs a living-room stage where a parcel must be stamped. Nearly every interaction waits on the
 * flag set by the first OnYamato tap, and YamatoFlagOffText plays the before-flag text and reports
 * true while that flag is unset. The shelf under the TV shows a three-panel lock until OnAnswerOK
 * sets 解錠; after that it runs the base shelf behavior and shows the stamp while the shelf sprite
 * is enabled. The stamp must be inked (hanko_on active) before tapping the baggage stamps it and
 * starts the clear sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ゲームの管理するクラス.
/// </summary>
public class GameManager10 : BaseGameManager
{
	[SerializeField]
	private GameObject hanko;

	/// <summary>
	/// Up-screen object whose active state doubles as the inked-stamp state read by OnUpInk and
	/// OnUpBaggage.
	/// </summary>
	private GameObject hanko_on;

	private GameObject baggage_hanko;

	private List<UISprite> panels = new List<UISprite>();

	/// <summary>
	/// Current digit per lock panel, parallel to panels; Init seeds each entry with 1.
	/// </summary>
	private List<int> tapcount = new List<int>();

	private List<int> answers = new List<int>{ 6, 5, 3 };

	/// <summary>
	/// Result display that is played with the outcome of each answer check.
	/// </summary>
	private DecoAnswer deco;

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
		hanko_on = UpScreenGroup.GetUpObject("HankoOn");
		baggage_hanko = UpScreenGroup.GetUpObject("BaggageHanko");

		var paneltags = new string[]{ "LockPanel1", "LockPanel2", "LockPanel3" };
		for (int i = 0 ; i < paneltags.Length; i++)
		{
			panels.Add(UpScreenGroup.GetUpObject(paneltags[i]).GetComponent<UISprite>());
			tapcount.Add(1);
		}

		deco = UpScreenGroup.GetUpObject("DecoAnswer").GetComponent<DecoAnswer>();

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
		data[0].IsLine = true;
		yield return AddToStartStageTextSend(data, "ステージ開始イベント", 0.02f, true, true);
	}

	private IEnumerator IStageClear()
	{
		GetUpScreen.SelectUpScreenClose();
		GetUpScreen.OnUpScreenName("Baggage", true);
		yield return	AddToStartStageTextSend("ステージクリア", sendtime:0.02f, isend_uicoll:true, is_closebutton:true);
		GetStageClear.EventStart(null);
	}

	public override void ItemUpScreen(ItemBox itembox)
	{
		base.ItemUpScreen(itembox);

		if(itembox.ItemName.Contains("インク"))
		{
			AddToStartStageTextSend("Ink", "朱肉アップ", 0.02f, is_closebutton:true);
		}
		else if(itembox.ItemName.Contains("ハンコ"))
		{
			AddToStartStageTextSend("Hanko", "はんこアップ", 0.02f, is_closebutton:true);
		}
	}

	public override void OnShop()
	{
		if(Session.GetBoolean("ヤマトお兄さんタップ１回目", false))
		{
			base.OnShop();
		}
	}


	public void OnYamato()
	{
		AudioController.Play("アップ");
		if(!Session.GetBoolean("ヤマトお兄さんタップ１回目", false))
		{
			Session.SetBoolean("ヤマトお兄さんタップ１回目", true);
			AddToStartStageTextSend("ヤマトお兄さんタップ１回目", 0.02f, is_closebutton:true);
		}
		else
		{
			AddToStartStageTextSend("ヤマトお兄さんタップ２回目以降", 0.02f, is_closebutton:true);
		}
	}

	/// <summary>
	/// Returns true when the caller must stop, meaning the flag is still unset and the before-flag
	/// text has been started.
	/// </summary>
	private bool YamatoFlagOffText()
	{
		if(!Session.GetBoolean("ヤマトお兄さんタップ１回目", false))
		{
			AudioController.Play("アップ");
			AddToStartStageTextSend("フラグ前アイテム等", 0.02f, is_closebutton:true);
			return true;
		}
		return false;
	}

	public override void OnTVDownShelf(SpriteRenderer sprite)
	{
		if(YamatoFlagOffText()) return;

		if(!Session.GetBoolean("解錠", false))
		{
			AddToStartCommonTextSend("SunaoPanel", "テンキーアップ", 0.02f, is_closebutton:true);
			GetUpScreen.OnUpScreenName("SunaoPanel", true);
		}
		else
		{
			// base.OnTVDownShelf runs first, so the stamp's visibility follows the sprite state it
			// leaves; once the stamp has been taken, it stays hidden.
			base.OnTVDownShelf(sprite);
			if(!Session.GetBoolean("ハンコゲット", false))
				hanko.SetActive(sprite.enabled);
		}
	}
	#endregion

	#region アイテム毎の処理
	public void OnInk(GameObject obj)
	{
		if(YamatoFlagOffText()) return;

		obj.SetActive(false);
		GetItem.OnItemGetTwoString("アイテム(インク)", "Ink");
		AddToStartStageTextSend("Ink", "朱肉アップ", 0.02f, is_closebutton:true);
		GetUpScreen.OnUpScreenName("Ink", false);
	}

	public void OnUpInk()
	{
		// Inking needs the stamp item and happens only once; a stamp that is already inked is left
		// alone.
		if(Session.GetBoolean("アイテム(ハンコ)", false) && !hanko_on.activeSelf)
		{
			hanko_on.SetActive(true);
			GetUpScreen.SelectUpScreenClose();
			GetUpScreen.OnUpScreenName("Hanko", true);
			AddToStartStageTextSend("はんこにインク", 0.02f, is_closebutton:true);
		}
	}

	public void OnHanko()
	{
		Session.SetBoolean("ハンコゲット", true);
		hanko.SetActive(false);
		GetItem.OnItemGetTwoString("アイテム(ハンコ)", "Hanko");
		AddToStartStageTextSend("Hanko", "はんこアップ", 0.02f, is_closebutton:true);
		GetUpScreen.OnUpScreenName("Hanko", false);
	}

	public void OnBaggage()
	{
		AddToStartStageTextSend("Baggage", "荷物アップ", 0.02f, is_closebutton:true);
		GetUpScreen.OnUpScreenName("Baggage", true);
	}

	public void OnUpBaggage()
	{
		// Exits quietly after the stamp has been pressed or while the stamp item is missing, so
		// the clear sequence cannot start twice.
		if(Session.GetBoolean("判子押した", false) || !Session.GetBoolean("アイテム(ハンコ)", false)) return;

		if(hanko_on.activeSelf)
		{
			Session.SetBoolean("判子押した", true);
			GetItem.ItemUsedToFrame("アイテム(ハンコ)");
			baggage_hanko.SetActive(true);
			StartCoroutine(IStageClear());
		} 
		else 
		{
			AudioController.Play("アップ");
			AddToStartStageTextSend("インクをつけずにはんこを押す", 0.02f, is_closebutton:true);
		}
	}
	#endregion

	#region LockPanel押下処理
	public void OnLockPanel1()
	{
		PanelCheck(0);
	}

	public void OnLockPanel2()
	{
		PanelCheck(1);
	}

	public void OnLockPanel3()
	{
		PanelCheck(2);
	}

	private void PanelCheck(int id)
	{
		AudioController.Play("テンキー切り替え");
		var count = tapcount[id];
		// Digits cycle 1 to 6 and wrap back to 1. From the seeded 1, panel 1 needs 5 taps to reach
		// 6, panel 2 needs 4 taps to reach 5 and panel 3 needs 2 taps to reach 3.
		count = count >= 6 ? 1 : count + 1;
		panels[id].spriteName = PublicMethod.StringBuild("st10_key_n_base_", count);
		tapcount[id] = count;
	}

	public void OnAnswerOK()
	{
		// Once the lock is open, further OK taps are ignored.
		if(Session.GetBoolean("解錠", false)) return;

		// The panels are compared only here, so tapping them never opens the lock by itself.
		var is_same = MyExtention.ListIntEqual(tapcount, answers);
		deco.Play(is_same);
		if(is_same)
		{
			Session.SetBoolean("解錠", true);
			// Panel colliders are turned off so the solved digits stay fixed.
			panels.ForEach(item => item.collider2D.enabled = false);
			AudioController.Play("正解");
			AddToStartCommonTextSend("テンキー正解", 0.02f, is_closebutton:true);
		}
		else
		{
			AudioController.Play("不正解");
			AddToStartCommonTextSend("テンキー不正解", 0.02f, is_closebutton:true);
		}
	}
	#endregion
}
