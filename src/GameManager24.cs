//--------------------------------
// Stage24
//--------------------------------
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ステージ24用ゲームマネージャー
/// </summary>
public class GameManager24 : BaseGameManager
{
	#region SerializeField Property
	/// <summary> 薬屋のお姉ちゃん </summary>
	[SerializeField]
	private TweenObj kusuriya;
	/// <summary>
	/// Serialized page set for the ending. OnPageNext and PageTweenFinish use buttons[0],
	/// closelabels[0] and closelabels[1], so buttons needs at least one entry and closelabels at
	/// least two.
	/// </summary>
	[SerializeField]
	private Ending ending;
	#endregion
	#region Private Property
	//! インプット格納用
	private UIInput ui_input;
	//! デコレーションアンサー
	private DecoAnswer deco;
	//! エンディング用のページ数
	private int ed_pagecount = 0;
	//! 鍵セット用リスト
	private List<GameObject> lockkeys = new List<GameObject>();
	#endregion


	#region Virtual Function
	/// <summary>
	/// The ContextMenu attribute lets base.Cache be run by hand from the component's menu in the
	/// Unity inspector.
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
		// The stage opens in the living room at home, with the text window closed.
		GetStageGroup.SetLocation("自宅");
		GetStageGroup.ActiveStage("居間");
		window.Init(TweenWindow.State.Close);

		//アップスクリーンに鍵を仕込んでおく
		lockkeys.Add(UpScreenGroup.GetUpObject("KeyClose"));
		// Order matters: index 0 is the closed key and index 1 the open key. OnAnswerOK swaps them
		// with ActiveChange(lockkeys[0], lockkeys[1]).
		lockkeys.Add(UpScreenGroup.GetUpObject("KeyOpen"));

		// OnAnswerOK reads both cached components, so it must not run before Init has finished.
		ui_input = UpScreenGroup.GetUpObject("LockPanelInput").GetComponent<UIInput>();
		deco = UpScreenGroup.GetUpObject("DecoAnswer").GetComponent<DecoAnswer>();
		yield return null;
	}

	//--------------------------------
	// フェード後の初期化
	//--------------------------------
	protected override IEnumerator IFade()
	{
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
		GetStageGroup.IsObjColl = true;
		// The ads and the opening event wait until the base fade completes, so the opening text
		// appears only after the screen is shown.
		yield return StartCoroutine(base.IFade());
		// Every AdManager call is guarded by a null check, so the stage still runs when no ad
		// manager instance exists.
		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.IconShow();
		}
		// The opening event is started but not awaited, so IFade ends while the text is still
		// running.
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
		// Open up-screens and the text window are closed first, so nothing from the lock puzzle
		// stays on screen during the fade.
		GetUpScreen.AllUpScreenClose();
		GetTextWindow.TextWindowClose(false);
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
		GetFade.IsLodingAnima = false;
		// The lambda runs in the middle of the white transition and moves the scene to the
		// greengrocer on the shopping street while the screen is covered. The loading animation is
		// switched off only for this fade.
		yield return StartCoroutine(GetFade.TransFade(0.5f, () =>
		{
			GetStageGroup.SetLocation("商店街");
			GetStageGroup.ActiveStage("八百屋さん");
		}, Color.white, 0.5f));
		GetFade.IsLodingAnima = true;
		yield return new WaitForSeconds(0.25f);
		var data = GetStageText.GetText("ステージクリア");
		// The clear text needs at least two lines. When line index 1 starts, the Egg up-screen is
		// closed.
		data[1].LinestartAction = () => { GetUpScreen.OnUpScreenName("Egg", false); };
		yield return AddToStartStageTextSend(
			data, "ステージクリア", 0.02f, true);
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
		GetStageGroup.IsObjColl = true;

		//クリア判定用情報
		ActTransmission.PostData clearstage = new ActTransmission.PostData("clearstage", SceneManager.NowSceneID + 1);
		// The clear report is started as its own coroutine and is not awaited. Only the fixed 0.25
		// s wait follows.
		StartCoroutine(ActTransmission.DataTransmission.LogToServer(false, clearstage));
		yield return new WaitForSeconds(0.25f);

		//クリアタグを作成
		int number = SceneManager.NowSceneID + 1;
		var releasetag = PublicMethod.StringBuild("ステージ", (number + 1), "_解放");
		PlayerPrefs.SetInt(releasetag, 1);
		var cleartag = PublicMethod.StringBuild("ステージ", number, "_クリア");
		PlayerPrefs.SetInt(cleartag, 1);

		// The ending starts only after both PlayerPrefs flags have been written.
		StartCoroutine(IEndingStart());
	}

	/// <summary>
	/// エンディング開始
	/// </summary>
	IEnumerator IEndingStart()
	{
		GetFade.IsLodingAnima = false;
		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide();
			Singleton<AdManager>.Instance.IconHide();
		}
		// Ads are hidden before a 1.5 s white transition. The ending root is activated inside the
		// transition, and then the page at ed_pagecount (0 on first entry) is shown with the
		// ending music.
		yield return StartCoroutine(GetFade.TransFade(1.5f, () => { ending.body.SetActive(true); }, Color.white, 1f));
		GetFade.IsLodingAnima = true;
		AudioController.PlayMusic("エンディング");
		ending.pages[ed_pagecount].SetActive(true);
	}

	/// <summary>
	/// Each tap hides the next button until PageTweenFinish shows it again. This allows only one
	/// page advance per page animation.
	/// </summary>
	public void OnPageNext()
	{
		AudioController.Play("タップ");
		ending.buttons[0].SetActive(false);
		ed_pagecount++;
		// The music depends on the page count after the increment. At 6 the music fades out over
		// 0.1 s, and at 8 the ending music plays again. Other counts leave the music as it is.
		if (ed_pagecount == 6) { AudioController.StopMusic(0.1f); }
		else if (ed_pagecount == 8) { AudioController.PlayMusic("エンディング"); }
		// For example, with 10 pages: counts 1 to 9 hide page count-1 and show page count. At 9,
		// the last page, the close labels switch. A tap that reaches 10 calls EndingEnd.
		if (ed_pagecount < ending.pages.Count)
		{
			ending.pages[ed_pagecount - 1].SetActive(false);
			ending.pages[ed_pagecount].SetActive(true);
			//最後のページだったら
			if (ed_pagecount == (ending.pages.Count - 1))
			{
				ending.closelabels[0].SetActive(false);
				ending.closelabels[1].SetActive(true);
			}
		}
		else
		{
			EndingEnd();
		}
	}

	/// <summary>
	/// ページのTweenが終了したら
	/// </summary>
	public void PageTweenFinish()
	{
		// Shows the next button again once a page animation has finished. This pairs with the
		// hiding step in OnPageNext.
		ending.buttons[0].SetActive(true);
	}

	/// <summary>
	/// エンディングをスキップする
	/// </summary>
	public void OnSkip()
	{
	}

	/// <summary>
	/// エンディングを終了する
	/// </summary>
	public void EndingEnd()
	{
		// This is the public entry point. The coroutine runs on this component, so the scene
		// change happens through IEndingEnd.
		StartCoroutine(IEndingEnd());
	}

	/// <summary>
	/// エンディング終了
	/// </summary>
	IEnumerator IEndingEnd()
	{
		GetFade.IsBokuAnima = false;
		AudioController.StopMusic(0.5f);
		// The music fades out over 0.5 s while the screen darkens, and then the scene named
		// Stage25 is loaded.
		yield return StartCoroutine(
			GetFade.Darkly("Stage25", 0.5f));
	}

	//エンディング用のページ構造体
	[System.Serializable]
	struct Ending
	{
		//!エンディングの親Obj
		public GameObject body;
		//!エンディングページ
		public List<GameObject> pages;
		//!エンディングボタン
		public List<GameObject> buttons;
		//!右上の閉じるラベル（切り替える用）
		public List<GameObject> closelabels;

	}

	/// <summary>
	/// アップスクリーン中のアイテムタップ
	/// </summary>
	/// <param name="itembox"></param>
	public override void ItemUpScreen(ItemBox itembox)
	{
		// After the base handling, an item whose name contains 鍵 also plays the key up-screen text
		// from the "Key" group.
		base.ItemUpScreen(itembox);
		//鍵をタップしていたら
		if (itembox.ItemName.Contains("鍵"))
		{
			AddToStartStageTextSend("Key", "鍵アップ");
		}
	}

	/// <summary>
	/// 商店街タップイベント
	/// </summary>
	public override void OnShop()
	{
		// Leaving for the shopping street is blocked until the mother has been tapped once.
		// OnTextOkatyan sets that flag.
		if (!Session.GetBoolean("お母ちゃんタップ１回目", false))
		{
			AddToStartStageTextSend("話しかけず外にでる");
		}
		else
		{
			base.OnShop();
		}
	}

	/// <summary>
	/// 家土管タップイベント
	/// </summary>
	public override void OnHome()
	{
		// Every branch only plays a text line, and base.OnHome is never called. The branch depends
		// on how far the player has got.
		AudioController.Play("アップ");
		//まだ薬屋に行っていないなら
		if (!Session.GetBoolean("薬屋のお姉ちゃんタップ", false))
		{
			AddToStartStageTextSend("薬屋に行かずに帰る");
		}
		//お母ちゃん、八百屋、魚屋の会話をしていないなら
		else if (!Session.GetBoolean("鍵をとらずに魚屋のおじさんタップ１回目", false) &&
			!Session.GetBoolean("鍵をとらずに八百屋のおじさんタップ１回目", false))
		{
			AddToStartStageTextSend("卵を買わずに家に戻ろうとする");
		}
		//会話を見ているのに戻ろうとしていたら
		else
		{
			AddToStartStageTextSend("鍵をとらずに家に戻ろうとする");
		}
	}

	/// <summary>
	/// お母ちゃんタイプのモブをタップしたので
	/// </summary>
	public override void OnTextOkatyan()
	{
		AudioController.Play("タイトルのぼくをタップ");
		//初接触だったら、薬屋へのキーワードが出てくる
		if (!Session.GetBoolean("お母ちゃんタップ１回目", false))
		{
			// The flag is set before the text plays. From then on, OnShop lets the player out, and
			// later taps take the else branch.
			Session.SetBoolean("お母ちゃんタップ１回目", true);
			AddToStartStageTextSend("お母ちゃんタップ１回目");
		}
		else
		{
			AddToStartStageTextSend("お母ちゃんタップ２回目以降");
		}
	}

	/// <summary>
	/// 薬屋のお姉ちゃんモブをタップしたので
	/// </summary>
	public override void OnTextKusuriya()
	{
		AudioController.Play("タイトルのぼくをタップ");
		// This flag gates OnHome, OnTextYaoya, OnTextSakanaya and OnLockKey, so it is set before
		// the text starts.
		Session.SetBoolean("薬屋のお姉ちゃんタップ", true);
		var line = GetStageText.GetText("薬屋のお姉ちゃんタップ");
		// When line index 1 starts, the pharmacist's position and color tweens play.
		// KusuriyaTweenFinish then deactivates her object.
		line[1].LinestartAction = () =>
		{
			kusuriya.pos.Play();
			kusuriya.color.Play();
		};
		AddToStartStageTextSend(line, "薬屋のお姉ちゃんタップ");
	}

	/// <summary>
	/// 薬屋のお姉ちゃんモブ--(Tween終了・非表示)
	/// </summary>
	public void KusuriyaTweenFinish()
	{
		kusuriya.transform.SetActive(false);
	}

	/// <summary>
	/// 八百屋タップイベント
	/// </summary>
	public override void OnTextYaoya()
	{
		//薬屋のタップイベントを見得ていなかったら
		if (!Session.GetBoolean("薬屋のお姉ちゃんタップ", false))
		{
			// Before the pharmacy visit the greengrocer behaves as in the base class. After it,
			// once the key flag is set, only the sound plays.
			base.OnTextYaoya();
		}
		else
		{
			AudioController.Play("アップ");
			//鍵を入手していなかったら
			if (!Session.GetBoolean("鍵ゲット", false))
			{
				//まだ八百屋とおじさんとの会話をしていないなら
				if (!Session.GetBoolean("鍵をとらずに八百屋のおじさんタップ１回目", false))
				{
					// The first greengrocer talk sets a flag that OnHome, OnEgg and OnLockKey all
					// check.
					Session.SetBoolean("鍵をとらずに八百屋のおじさんタップ１回目", true);
					AddToStartStageTextSend("鍵をとらずに八百屋のおじさんタップ１回目");
				}
				//もう会話をしているなら
				else
				{
					AddToStartStageTextSend("鍵をとらずに八百屋のおじさんタップ２回目");
				}
			}
		}
	}
	/// <summary>
	/// 八百屋にある卵タップイベント
	/// </summary>
	public void OnEgg()
	{
		//まだ八百屋とおじさんとの会話をしていないなら
		if (!Session.GetBoolean("鍵をとらずに八百屋のおじさんタップ１回目", false))
		{
			AudioController.Play("アップ");
			AddToStartStageTextSend("鍵をとらずに卵をタップ");
		}
	}

	/// <summary>
	/// 魚屋タップイベント
	/// </summary>
	public override void OnTextSakanaya()
	{
		//薬屋のタップイベントを見得ていなかったら
		if (!Session.GetBoolean("薬屋のお姉ちゃんタップ", false))
		{
			base.OnTextSakanaya();
		}
		else
		{
			AudioController.Play("アップ");
			//まだ魚屋とおじさんの会話をしていないなら
			if (!Session.GetBoolean("鍵をとらずに魚屋のおじさんタップ１回目", false))
			{
				// The first fishmonger talk sets a flag that OnHome and OnLockKey check.
				Session.SetBoolean("鍵をとらずに魚屋のおじさんタップ１回目", true);
				AddToStartStageTextSend("鍵をとらずに魚屋のおじさんタップ１回目");
			}
			//もう会話をしているなら
			else
			{
				AddToStartStageTextSend("鍵をとらずに魚屋のおじさんタップ２回目以降");
			}
		}
	}

	/// <summary>
	/// 鏡アップ
	/// </summary>
	public void OnMirror()
	{
		GetUpScreen.OnUpScreenName("Mirror", true);
		AddToStartStageTextSend("鏡アップ");
	}

	/// <summary>
	/// 鍵ホルダータップ
	/// </summary>
	public void OnLockKey()
	{
		//魚屋と八百屋との会話をしていないなら
		if (!Session.GetBoolean("鍵をとらずに魚屋のおじさんタップ１回目", false) &&
			!Session.GetBoolean("鍵をとらずに八百屋のおじさんタップ１回目", false))
		{
			AudioController.Play("アップ");
			//まだ薬屋へ行ったイベントを見ていなかったら
			if (!Session.GetBoolean("薬屋のお姉ちゃんタップ", false))
			{
				AddToStartStageTextSend("薬屋と離さずに鍵タップ");
			}
			//薬屋へ行ったイベントを見ているなら
			else
			{
				AddToStartStageTextSend("卵を買う");
			}
		}
		//鍵ホルダーアップ
		else
		{
			GetUpScreen.OnUpScreenName("LockKey", true);
			AddToStartStageTextSend("LockKey", "鍵ホルダーアップ");
		}
	}

	/// <summary>
	/// テンキーアップ
	/// </summary>
	public void OnLockPanel()
	{
		//鍵を開けていないなら
		if (!Session.GetBoolean("解錠", false))
		{
			// While the lock is still closed, the number pad up-screen opens. Once unlocked,
			// tapping the panel goes straight to stage clear.
			GetUpScreen.OnUpScreenName("LockPanel", true);
			AddToStartCommonTextSend("テンキーアップ");
		}
		else
		{
			StartCoroutine(IStageClear());
		}
	}

	/// <summary>
	/// テンキーに入ってる文字に[キレイ]を入れられたら
	/// </summary>
	public void OnAnswerOK()
	{
		// Once unlocked, later submissions are ignored, so the key swap and flag are never applied
		// twice.
		if (Session.GetBoolean("解錠", false)) { return; }
		// Any input that contains one of the three spellings counts as correct, even with other
		// characters around it.
		bool isok = ui_input.value.MultipleContains("キレイ", "きれい", "綺麗");
		// The decoration animation receives the result in both cases.
		deco.Play(isok);
		if (isok)
		{
			// The closed key is swapped for the open one, and the input's collider is disabled so
			// no further text can be entered.
			ActiveChange(lockkeys[0], lockkeys[1]);
			ui_input.collider2D.enabled = false;
			Session.SetBoolean("解錠", true);
			AudioController.Play("正解");
			AddToStartCommonTextSend("テンキー正解");
		}
		else
		{
			AudioController.Play("不正解");
			AddToStartCommonTextSend("テンキー不正解");
		}
	}

	#endregion
}
