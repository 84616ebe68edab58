/*
 * Runs a stage with a three-digit dial lock on the kitchen shelf and a key-locked shelf holding
 * the yarn. Each LockPanel handler cycles its digit through Check, and OnAnswerOK compares the
 * digits with answers and sets '解錠'. After that, OnKitchenShelf opens the shelf and shows the key
 * until OnKey sets '鍵ゲット'. The key lets OnTVDownShelf open the other shelf and show the yarn, and
 * OnYarn starts the clear sequence.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class GameManager16 : BaseGameManager
{
	[SerializeField] private GameObject yarn;
	[SerializeField] private GameObject key;
	[SerializeField] private GameObject keyhole;

	/// <summary>
	/// Current digit of each lock panel, starting at 1; index i lines up with lockpanels[i] and
	/// answers[i].
	/// </summary>
	List<int> tapcount = new List<int>();
	List<UISprite> lockpanels = new List<UISprite>();
	DecoAnswer deco;
	/// <summary>
	/// Its count also sets how many panels and digits Init creates.
	/// </summary>
	private List<int> answers = new List<int>{ 9,2,1 };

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

		for( int i = 1; i <= answers.Count; ++i ){
			lockpanels.Add( UpScreenGroup.GetUpObject( "LockPanel" + i ).GetComponent<UISprite>() );
			tapcount.Add(1);
		}
		deco = UpScreenGroup.GetUpObject("DecoAnswer").GetComponent<DecoAnswer>();

		yield return null;
	}

	override protected IEnumerator IFade()
	{
		GetUI.GetToolBar.IsToolBarInActive( ToolBar.Type.Bottom );
		GetStageGroup.IsObjColl = true;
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
		GetUpScreen.OnUpScreenName("Yarn");

		yield return AddToStartStageTextSend( "ステージクリア", 0.02f, true );

		GetStageClear.EventStart(null);
	}

	/// <summary>アップスクリーンアイテムボックス</summary>
	/// <param name='itembox'>Itembox.</param>
	public override void ItemUpScreen(ItemBox itembox)
	{
		base.ItemUpScreen(itembox);

		if( itembox.ItemName.Contains("鍵") ) AddToStartStageTextSend( "Key", "鍵アップ" );
		else if( itembox.ItemName.Contains("メモ1") ) AddToStartStageTextSend( "Memo", "メモアップ" );
	}


	/// <summary>アイテムアップクリック</summary>
	public void OnMemo( GameObject obj )
	{
		obj.SetActive(false);
		GetItem.OnItemGetTwoString( "アイテム(メモ1)","Memo", true );
		GetUpScreen.OnUpScreenName("Memo", false );
		AddToStartStageTextSend( "Memo", "メモアップ" );
	}

	/// <summary>アイテムアップクリック</summary>
	public void OnKey()
	{
		Session.SetBoolean("鍵ゲット",true);
		key.SetActive(false);
		GetItem.OnItemGetTwoString( "アイテム(鍵)","Key", true );
		GetUpScreen.OnUpScreenName("Key", false );
		AddToStartStageTextSend( "Key", "鍵アップ" );
	}

	/// <summary>天井の低い部屋の棚タップ</summary>
	public override void OnTVDownShelf(SpriteRenderer sprite)
	{
		// Once the key has opened it, the shelf opens and shuts without the key.
		if( Session.GetBoolean("アイテム(鍵)") || Session.GetBoolean("鍵使った") )
		{
			// The key item is consumed on the first use, and this flag is what lets the condition
			// pass afterwards.
			Session.SetBoolean("鍵使った",true);
			base.OnTVDownShelf (sprite);
			GetItem.ItemUsed( new string[]{"アイテム(鍵)"} );	//鍵を消す
			// Both objects follow sprite.enabled as it stands after the base handler, so exactly
			// one is shown: the yarn while the sprite is enabled, the keyhole otherwise.
			yarn.SetActive( sprite.enabled );		//毛糸玉出す
			keyhole.SetActive( !sprite.enabled );	//鍵穴出す
		}
		else{
			AudioController.Play("アップ");
			AddToStartCommonTextSend("鍵付き");
		}
	}

	/// <summary>キッチンタップ</summary>
	public override void OnKitchenShelf(SpriteRenderer sprite)
	{
		if( Session.GetBoolean("解錠") )
		{
			base.OnKitchenShelf (sprite);
			// Once the key is picked up, '鍵ゲット' keeps it from reappearing when the shelf is
			// toggled again.
			if( !Session.GetBoolean("鍵ゲット") )	key.SetActive( sprite.enabled );		//鍵出す
		}
		else{
			GetUpScreen.OnUpScreenName("LockPanel");
			AddToStartCommonTextSend("LockPanel", "テンキーアップ" );
		}
	}

	/// <summary>毛糸タップ</summary>
	public void OnYarn()
	{
		yarn.SetActive(false);
		StartCoroutine( IStageClear() );
	}

	public void OnLockPanel1(){	Check(0);	}
	public void OnLockPanel2(){	Check(1);	}
	public void OnLockPanel3(){	Check(2);	}

	/// <summary>CheckAnswer</summary>
	/// <param name="panelid">Panelid.</param>
	private void Check(int panelid)
	{
		AudioController.Play("テンキー切り替え");

		// Digits cycle from 1 to 9: at 9 the next tap wraps to 1, otherwise it adds one, so 3
		// becomes 4.
		tapcount[panelid] = tapcount[panelid] >= 9? 1 : tapcount[panelid]+1;
		// The sprite name is built from the digit, so a sprite is needed for each of 1 to 9.
		lockpanels[panelid].spriteName = "st16_tenkey_"+tapcount[panelid];
	}

	public void OnAnswerOK()
	{
		// A solved lock ignores further submissions.
		if( Session.GetBoolean("解錠") ) return;

		bool isok = tapcount.ListIntEqual( answers );

		deco.Play(isok);
		if(isok){
			Session.SetBoolean("解錠",isok);
			// The panel colliders are turned off so the digits cannot be changed after a correct
			// answer.
			lockpanels.ForEach( delegate( UISprite panel ){ panel.collider2D.enabled = false; } );
			AudioController.Play("正解");
			AddToStartCommonTextSend("テンキー正解");
		}
		else{
			AudioController.Play("不正解");
			AddToStartCommonTextSend("テンキー不正解");
		}
	}

}
