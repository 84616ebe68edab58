//--------------------------------
// Stage25
//--------------------------------
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ステージ25用ゲームマネージャー
/// </summary>
public class GameManager25 : BaseGameManager
{
	#region SerializeField Property
	/// <summary>
	/// リザルト用オブジェクトセット構造体
	/// </summary>
	[System.Serializable]
	struct Result
	{
		//!リザルトの親Obj
		public GameObject body;
		//!リザルトページ
		public List<GameObject> pages;
		//!リザルトボタン
		public List<GameObject> buttons;
		//!右上の閉じるラベル（切り替える用）
		public List<GameObject> closelabels;
	}
	/// <summary> 砂糖棚にあるProp </summary>
	[SerializeField]
	private GameObject sugar;
	/// <summary>
	/// Serialized result pages. buttons[0] and closelabels[0] and [1] are used, just as in the
	/// stage 24 ending.
	/// </summary>
	[SerializeField]
	private Result result;
	#endregion
	#region Private Property
	//! シンボル
	private GameObject symbol;
	//! アップスクリーンにある砂糖
	private GameObject upsugar;
	//! アップスクリーンにある耳がない(完全な)卵
	private GameObject egg;
	//! リザルトページ数
	private int result_pagecount = 0;
	//! 卵が何回タップされているか
	private int eggcount;
	//! 卵を混ぜる回数
	private int mixcount;
	//! ボウルセット用リスト
	private List<GameObject> bowlparts = new List<GameObject>();
	//! オムレツセット用リスト
	private List<GameObject> omelets = new List<GameObject>();
	#endregion


	#region Virtual Function
	/// <summary>
	/// The ContextMenu attribute exposes base.Cache in the inspector's component menu.
	/// </summary>
	[ContextMenu("Cache")]
	private void Cache()
	{
		base.Cache();
	}

	//--------------------------------
	// ゲーム開始前の初期化
	//--------------------------------
	protected override IEnumerator Init()
	{
		GetStageGroup.SetLocation("自宅");
		GetStageGroup.ActiveStage("居間");
		window.Init(TweenWindow.State.Close);
		// Grants the egg item at stage start. OnUpBowl checks the same key string before the bowl
		// accepts eggs.
		GetItem.OnItemGetTwoString("アイテム(卵)", "Egg", false);

		//アップスクリーンのオブジェクトを用意しておく
		symbol = UpScreenGroup.GetUpObject("Symbol");
		upsugar = UpScreenGroup.GetUpObject("Sugar");
		egg = UpScreenGroup.GetUpObject("Egg1");
		bowlparts.Add(UpScreenGroup.GetUpObject("BowlParts1"));
		bowlparts.Add(UpScreenGroup.GetUpObject("BowlParts2"));
		bowlparts.Add(UpScreenGroup.GetUpObject("BowlParts3"));
		omelets.Add(UpScreenGroup.GetUpObject("Omelet1"));
		omelets.Add(UpScreenGroup.GetUpObject("Omelet2"));
		yield return null;
	}

	//--------------------------------
	// フェード後の初期化
	//--------------------------------
	protected override IEnumerator IFade()
	{
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
		GetStageGroup.IsObjColl = true;
		// The boku animation is off only during the base fade and is turned back on once it
		// completes.
		GetFade.IsBokuAnima = false;
		yield return StartCoroutine(base.IFade());
		GetFade.IsBokuAnima = true;
		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.IconShow();
		}
		StartCoroutine(IEventStrat());
	}
	//--------------------------------
	// イベント開始
	//--------------------------------
	IEnumerator IEventStrat()
	{
		var data = GetStageText.GetText("ステージ開始イベント");
		yield return AddToStartStageTextSend
			(data, "ステージ開始イベント", 0.02f, true);
	}
	//--------------------------------
	// ステージクリア
	//--------------------------------
	IEnumerator IStageClear()
	{
		GetUpScreen.SelectUpScreenClose("");
		// Other up-screens are closed first, then the Omelet up-screen is shown under the clear
		// text.
		GetUpScreen.OnUpScreenName("Omelet", true);
		var data = GetStageText.GetText("ステージクリア");
		yield return AddToStartStageTextSend(
			data, "ステージクリア", 0.02f, true);
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
		GetStageGroup.IsObjColl = true;

		//クリア判定用情報
		ActTransmission.PostData clearstage = new ActTransmission.PostData("clearstage", SceneManager.NowSceneID + 1);
		StartCoroutine(ActTransmission.DataTransmission.LogToServer(false, clearstage));
		yield return new WaitForSeconds(0.25f);

		//クリアタグを作成
		int number = SceneManager.NowSceneID + 1;
		var cleartag = PublicMethod.StringBuild("ステージ", number, "_クリア");
		PlayerPrefs.SetInt(cleartag, 1);

		// The result screen starts only after the clear flag has been stored.
		StartCoroutine(IResultStart());
	}

	/// <summary>
	/// Hides ads, then runs a 1.5 s white transition that activates the result root in the middle,
	/// starts the title/result music and shows the page at result_pagecount.
	/// </summary>
	IEnumerator IResultStart()
	{
		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide();
			Singleton<AdManager>.Instance.IconHide();
		}
		GetFade.IsLodingAnima = false;
		yield return StartCoroutine(GetFade.TransFade(1.5f, () => { result.body.SetActive(true); }, Color.white, 1f));
		GetFade.IsLodingAnima = true;
		AudioController.PlayMusic("タイトル・リザルト");
		result.pages[result_pagecount].SetActive(true);
	}

	/// <summary>
	/// This follows the same paging scheme as the stage 24 ending, without any music changes. A tap
	/// past the last page calls ResultEnd.
	/// </summary>
	public void OnPageNext()
	{
		AudioController.Play("タップ");
		result.buttons[0].SetActive(false);
		result_pagecount++;
		if (result_pagecount < result.pages.Count)
		{
			result.pages[result_pagecount - 1].SetActive(false);
			result.pages[result_pagecount].SetActive(true);
			//最後のページだったら
			if (result_pagecount == (result.pages.Count - 1))
			{
				result.closelabels[0].SetActive(false);
				result.closelabels[1].SetActive(true);
			}
		}
		else
		{
			ResultEnd();
		}
	}

	/// <summary>
	/// ページのTweenが終了したら
	/// </summary>
	public void PageTweenFinish()
	{
		// Shows the next button again once the page animation ends, so each page can be advanced
		// only once.
		result.buttons[0].SetActive(true);
	}

	/// <summary>
	/// リザルトをスキップする
	/// </summary>
	public void OnSkip()
	{
	}

	/// <summary>
	/// リザルトを終了する
	/// </summary>
	public void ResultEnd()
	{
		StartCoroutine(IResultEnd());
	}

	/// <summary>
	/// リザルト終了
	/// </summary>
	IEnumerator IResultEnd()
	{
		GetFade.IsLodingAnima = false;
		AudioController.StopMusic(0.5f);
		// The music fades out over 0.5 s as the screen darkens, and then the Ending scene is
		// loaded.
		yield return StartCoroutine(GetFade.Darkly("Ending", 0.5f));
	}

	/// <summary>
	/// アップスクリーン中のアイテムタップ
	/// </summary>
	/// <param name="itembox"></param>
	public override void ItemUpScreen(ItemBox itembox)
	{
		// The name checks run in order egg, bowl, sugar, and only the first match plays its text.
		base.ItemUpScreen(itembox);
		//卵をタップしていたら
		if (itembox.ItemName.Contains("卵"))
		{
			AddToStartStageTextSend("Egg", "卵アップ");
		}
		else if (itembox.ItemName.Contains("ボウル"))
		{
			AddToStartStageTextSend("Bowl", "ボウルアップ");
		}
		else if (itembox.ItemName.Contains("砂糖"))
		{
			AddToStartStageTextSend("Sugar", "砂糖アップ");
		}
	}

	/// <summary>
	/// 玄関タップイベント
	/// </summary>
	public override void OnShop()
	{
		AudioController.Play("アップ");
		AddToStartStageTextSend("玄関");
	}

	/// <summary>
	/// 砂糖棚タップ
	/// </summary>
	public override void OnKitchenShelf(SpriteRenderer sprite)
	{
		base.OnKitchenShelf(sprite);
		//まだ砂糖を入手していなかったら、棚の表示に合わせる
		if (!Session.GetBoolean("砂糖ゲット", false))
		{
			// Until the sugar is taken, the sugar prop follows the visibility of the shelf sprite
			// the base class just handled.
			sugar.SetActive(sprite.enabled);
		}
	}

	/// <summary>
	/// 砂糖タップ
	/// </summary>
	public void OnSugar()
	{
		// The flag is set first, so later shelf taps no longer bring the prop back.
		Session.SetBoolean("砂糖ゲット", true);
		sugar.SetActive(false);
		GetItem.OnItemGetTwoString("アイテム(砂糖)", "Sugar", true);
		GetUpScreen.OnUpScreenName("Sugar", false);
		AddToStartStageTextSend("Sugar", "砂糖アップ");
	}

	/// <summary>
	/// ボウル（本体）タップ
	/// </summary>
	public void OnBowl(GameObject obj)
	{
		// The tapped bowl object is hidden and the bowl item is granted, then its up-screen is
		// shown.
		obj.SetActive(false);
		GetItem.OnItemGetTwoString("アイテム(ボウル)", "Bowl", true);
		GetUpScreen.OnUpScreenName("Bowl", false);
		AddToStartStageTextSend("Bowl", "ボウルアップ");
	}

	/// <summary>
	/// ボウルをタップ
	/// </summary>
	public void OnUpBowl()
	{
		//卵を入れていないなら
		if (!egg.activeSelf)
		{
			//卵を持っていたら
			if (Session.GetBoolean("アイテム(卵)", false))
			{
				// Each tap adds one egg while the egg item is held. Without it the tap does
				// nothing.
				EgginBowl();
			}
		}
		//砂糖をいれていないなら
		else if (!Session.GetBoolean("砂糖入れる", false))
		{
			//砂糖を持っていなかったら
			if (!Session.GetBoolean("アイテム(砂糖)", false))
			{
				AddToStartStageTextSend("砂糖が足りない");
			}
			//砂糖を持っていたら
			else
			{
				// Sugar goes in only after the eggs, which the outer check ensures. The item is
				// used up and the bowl up-screen is closed before the sugar appears.
				Session.SetBoolean("砂糖入れる", true);
				GetItem.ItemUsed("アイテム(砂糖)");
				//ボウルアップスクリーンを消す
				GetUpScreen.SelectUpScreenClose("Bowl");
				AddToStartStageTextSend("砂糖を入れる");
				upsugar.SetActive(true);
			}
		}
		else
		{
			// Once eggs and sugar are both in, every further tap counts as a mixing step.
			EggMix();
		}
	}

	/// <summary>
	/// 卵を入れる
	/// </summary>
	void EgginBowl()
	{
		AudioController.Play("st25_卵を入れる");
		// Taps 1 and 2 only flash the symbol. On tap 3 the full egg appears and the egg item is
		// used. After that, OnUpBowl no longer reaches this method, so the count stops at 3.
		eggcount++;
		symbol.SetActive(false);
		// The flash coroutine is stopped by name before restarting, so rapid taps restart the 0.1
		// s flash instead of running two at once.
		StopCoroutine("ISymbol");
		StartCoroutine("ISymbol");
		if (eggcount == 3)
		{
			egg.SetActive(true);
			GetItem.ItemUsed("アイテム(卵)");
		}
	}

	IEnumerator ISymbol()
	{
		symbol.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		symbol.SetActive(false);
	}

	/// <summary>
	/// 卵を混ぜる
	/// </summary>
	void EggMix()
	{
		// Tap 1 shows no change. Tap 2 swaps bowl stage 0 for 1. Tap 3 swaps 1 for 2 and sets the
		// egg liquid flag. Taps after that only raise the count.
		mixcount++;
		//2回タップしたら
		if (mixcount == 2)
		{
			ActiveChange(bowlparts[0], bowlparts[1]);
		}
		//3回タップしたら卵液が完成
		else if (mixcount == 3)
		{
			Session.SetBoolean("卵液ができあがる", true);
			ActiveChange(bowlparts[1], bowlparts[2]);
			AddToStartStageTextSend("卵液ができあがる");
		}
	}

	/// <summary>
	/// フライパンをタップ
	/// </summary>
	public void OnFryingpan()
	{
		GetUpScreen.OnUpScreenName("Fryingpan", true);
		AddToStartStageTextSend("Fryingpan", "フライパンアップ");
	}

	/// <summary>
	/// アップフライパンをタップ
	/// </summary>
	public void OnUpFryingpan()
	{
		//２つ目のオムレツを完成させていたら
		if(omelets[1].activeSelf)
		{
			StartCoroutine(IStageClear());
			return;
		}
		//1回目のタップで
		if (!omelets[0].activeSelf)
		{
			//卵液ができていてボウルを持っていたら
			if (Session.GetBoolean("卵液ができあがる", false) && Session.GetBoolean("アイテム(ボウル)", false))
			{
				GetItem.ItemUsed("アイテム(ボウル)");
				omelets[0].SetActive(true);
			}
		}
		//2回目のタップで
		else if (!omelets[1].activeSelf)
		{
			ActiveChange(omelets[0], omelets[1]);
		}
	}

	#endregion
}
