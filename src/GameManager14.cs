/*
 * Drives one stage of the game. Init sets the location, closes the window and caches the answer
 * input, the answer effect and the two box objects; IFade hides the bottom toolbar, waits for the
 * base fade, shows ads and starts the opening text. Progress is kept as Session booleans:
 * 'マフラー巻いた' gates OnShop and changes OnTextOkatyan, and '解錠' is set by OnAnswerOK and lets
 * OnUpBoxinMuffler swap the box objects. Held items decide what OnTextKusuriya says.
 * OnKerotanMuffler trades the box item for the other muffler item, which OnUpKerotan consumes
 * before IStageClear runs.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class GameManager14 : BaseGameManager
{
	UIInput ui_input;
	DecoAnswer deco;

	/// <summary>
	/// Index 0 holds the closed box object and index 1 the open one, in the order Init adds them;
	/// OnUpBoxinMuffler passes them to ActiveChange in that order.
	/// </summary>
	List<GameObject> boxs = new List<GameObject>();

	[ContextMenu("Cache")]
	private void Cache()
	{
		base.Cache();
	}

	/// <summary>初期化</summary>
	override protected IEnumerator Init()
	{
		GetStageGroup.SetLocation("自宅");
		GetStageGroup.ActiveStage("居間");
		window.Init( TweenWindow.State.Close );

		// OnAnswerOK reads ui_input and calls deco, so Init has to have filled these fields first.
		ui_input = UpScreenGroup.GetUpObject("BoxinMufflerInput").GetComponent<UIInput>();
		deco = UpScreenGroup.GetUpObject("DecoAnswer").GetComponent<DecoAnswer>();
		boxs.Add( UpScreenGroup.GetUpObject("BoxinMufflerClose") );
		boxs.Add( UpScreenGroup.GetUpObject("BoxinMufflerOpen") );

		yield return null;
	}

	override protected IEnumerator IFade()
	{
		GetUI.GetToolBar.IsToolBarInActive( ToolBar.Type.Bottom );
		GetStageGroup.IsObjColl = true;
	    // The base fade is awaited first, so the ads and the opening event start only after it
	    // finishes.
	    yield return StartCoroutine(base.IFade());

	    //-- バナー広告ショウ.
			if(Singleton<AdManager>.Instance != null){
				Singleton<AdManager>.Instance.BannerShow("上段バナー");
				Singleton<AdManager>.Instance.BannerShow("下段バナー");
			}

			//-- アイコン広告ショウ.
			if(Singleton<AdManager>.Instance != null){
				Singleton<AdManager>.Instance.IconShow();
			}

		StartCoroutine( IEventStrat() );
	}

	/// <summary>イベント開始</summary>
	private IEnumerator IEventStrat()
	{
		List<TextData.Data.Content.Line> data = GetStageText.GetText("ステージ開始イベント");

		yield return AddToStartStageTextSend( data, "ステージ開始イベント", 0.02f, true );
	}

	/// <summary>ステージクリア</summary>
	private IEnumerator IStageClear()
	{
		GetUpScreen.SelectUpScreenClose( string.Empty );
		GetUpScreen.OnUpScreenName("Kerotan");

		yield return AddToStartStageTextSend( "ステージクリア", 0.02f, true );

		GetStageClear.EventStart(null);
	}

	/// <summary>アップスクリーンアイテムボックス</summary>
	/// <param name='itembox'>Itembox.</param>
	public override void ItemUpScreen(ItemBox itembox)
	{
		base.ItemUpScreen(itembox);

		// The checks run in this order and only the first match is handled, so a name containing
		// more than one of these strings gets the earliest branch's text.
		if( itembox.ItemName.Contains("ぼくマフラー") ) AddToStartStageTextSend( "BokuMuffler", "マフラーアップ" );
		else if( itembox.ItemName.Contains("カエルマフラー") )	AddToStartStageTextSend( "KaeruMuffler", "カエルマフラーアップ" );
		else if( itembox.ItemName.Contains("マフラー入り箱") )	AddToStartStageTextSend( "BoxinMuffler", "箱アップ" );
	}

	/// <summary>タップ時（ショップ）</summary>
	public override void OnShop()
	{
		// Leaving is blocked until the flag is set, either by IGetMuffler or by OnUpBokuMuffler.
		if( !Session.GetBoolean("マフラー巻いた") ){
			AudioController.Play("アップ");
			AddToStartStageTextSend("マフラーを巻かずに外へ出ようとする");
		}
		else base.OnShop();
	}

	/// <summary>タップ時（お母ちゃん）</summary>
	public override void OnTextOkatyan()
	{
		AudioController.Play("タイトルのぼくをタップ");

		// This uses the same flag as OnShop, so wearing the muffler also changes this dialogue.
		if( !Session.GetBoolean("マフラー巻いた") )	AddToStartCommonTextSend("お母ちゃん起きてる");
		else AddToStartStageTextSend("マフラーとった後");
	}

	/// <summary>アイテムアップクリック</summary>
	public void OnBokuMuffler( GameObject obj )
	{
		AudioController.Play("アップ");
		obj.SetActive(false);
		GetUpScreen.OnUpScreenName("BokuMuffler", false );
		StartCoroutine(IGetMuffler());
	}

	/// <summary>マフラー取得</summary>
	private IEnumerator IGetMuffler()
	{
		// The flag and the text option are set only after the first text send has been yielded, so
		// the second text follows the first.
		yield return AddToStartStageTextSend("マフラーを取る");

		GetTextWindow.IsOption = true;
		Session.SetBoolean("マフラー巻いた",true);

		yield return AddToStartStageTextSend("マフラー着ける");
	}

	/// <summary>アイテムアップクリック</summary>
	public void OnUpBokuMuffler()
	{
		// This is a second route to the same state as IGetMuffler; here the muffler item is
		// consumed and every up screen is closed before the text starts.
		Session.SetBoolean("マフラー巻いた",true);
		GetItem.ItemUsed( new string[]{ "アイテム(ぼくマフラー)" } );
		GetUpScreen.AllUpScreenClose();

		GetTextWindow.IsOption = true;
		AddToStartStageTextSend("マフラー着ける");
	}

	/// <summary>タップ時（八百屋）</summary>
	public override void OnTextYaoya()
	{
		AudioController.Play("タイトルのぼくをタップ");
		AddToStartStageTextSend("八百屋のおじさんタップ", 0.02f, true);
	}

	/// <summary>タップ時（魚屋）</summary>
	public override void OnTextSakanaya()
	{
		AudioController.Play("タイトルのぼくをタップ");

		// The flag is set before the coroutine starts, so a second tap while the first text is
		// still running already takes the else branch.
		if( !Session.GetBoolean("魚屋のおじさんタップ１回目") ){
			Session.SetBoolean("魚屋のおじさんタップ１回目",true);
			StartCoroutine(IGetBoxinMuffler());
		}
		else AddToStartStageTextSend("魚屋のおじさんタップ２回目");
	}

	/// <summary>箱付きマフラー取得</summary>
	private IEnumerator IGetBoxinMuffler()
	{
		List<TextData.Data.Content.Line> data = GetStageText.GetText("魚屋のおじさんタップ１回目");
		// The fourth line of this text opens the box up screen when that line starts. The text
		// must have at least four lines or this indexing throws.
		data[3].LinestartAction = delegate(){ GetUpScreen.OnUpScreenName("BoxinMuffler", false);  };
		GetTextWindow.IsCloseSound = false;

		yield return AddToStartStageTextSend( data, "魚屋のおじさんタップ１回目", 0.02f, true );

		// The box item is granted only after the whole text has been yielded.
		GetItem.OnItemGetTwoString( "アイテム(マフラー入り箱)","BoxinMuffler", true );
	}

	/// <summary>マグロアップ</summary>
	public override void UpMaguro()
	{
		AddToStartStageTextSend( "FishBox", "魚屋の箱アップ" );
		GetUpScreen.OnUpScreenName("FishBox");
	}

	/// <summary>タップ時（薬屋の人）</summary>
	public override void OnTextKusuriya()
	{
		AudioController.Play("タイトルのぼくをタップ");

		// Because of the branch order, the box item wins: if both item flags are set, the first
		// text is shown.
		if( Session.GetBoolean("アイテム(マフラー入り箱)") )	AddToStartStageTextSend("箱を開けない状態で薬屋のおねえさんに渡す");
		else if( Session.GetBoolean("アイテム(カエルマフラー)") )	AddToStartStageTextSend("マフラーを薬屋のおねえさんに渡す");
		else AddToStartStageTextSend("薬屋のおねえさんタップ");
	}

	/// <summary>GetUpKerotan</summary>
	public void OnUpKerotan()
	{
		// Nothing happens unless the muffler item is held. If it is, the item is consumed, both
		// muffler objects are shown and the clear sequence starts.
		if( Session.GetBoolean("アイテム(カエルマフラー)") )
		{
			GetItem.ItemUsed( new string[]{ "アイテム(カエルマフラー)" } );
			kerotan_muffler.SetActive( true );
			up_kerotan_muffler.SetActive( true );
			StartCoroutine(IStageClear());
		}
	}

	/// <summary>GetUpBoxinMuffler</summary>
	public void OnUpBoxinMuffler()
	{
		// Before '解錠' is set, a tap opens the answer panel; afterwards it swaps the closed box for
		// the open one.
		if( !Session.GetBoolean("解錠") )
		{
			GetUpScreen.OnUpScreenName("BoxinMufflerPanel");
			AddToStartCommonTextSend("BoxinMufflerPanel", "テンキーアップ" );
		}
		else ActiveChange( boxs[0], boxs[1] );
	}

	public void OnAnswerOK()
	{
		// Once the box is solved, further submissions return here, so the correct sound and text
		// cannot replay.
		if( Session.GetBoolean("解錠") ) return;

		// The typed value is tested with MultipleContains against the two strings. The result
		// drives the answer effect and, when true, is stored as the flag.
		bool isok = ui_input.value.MultipleContains( new string[]{ "かえる", "カエル" } );

		deco.Play(isok);
		if(isok){
			Session.SetBoolean("解錠",isok);
			AudioController.Play("正解");
			AddToStartCommonTextSend("テンキー正解");
		}
		else{
			AudioController.Play("不正解");
			AddToStartCommonTextSend("テンキー不正解");
		}
	}

	/// <summary>カエルマフラー押し込む</summary>
	public void OnKerotanMuffler()
	{
		GetUpScreen.SelectUpScreenClose( "KaeruMuffler" );

		// The box item is removed before the new item is granted, so the muffler item takes the
		// box's place in the inventory.
		GetItem.ItemUsed( new string[]{"アイテム(マフラー入り箱)"} );
		GetItem.OnItemGetTwoString( "アイテム(カエルマフラー)","KaeruMuffler", true );
		GetUpScreen.OnUpScreenName("KaeruMuffler", false );

		AddToStartStageTextSend( "KaeruMuffler", "カエルマフラーアップ" );
	}

}
