/*
 * Runs a stage whose lock is six toggle panels. Each panel handler passes its index to Check;
 * ButtonPress flips that panel's sprite and one bit of set_answer. When the result equals answer,
 * Check consumes the memo item and opens the box after a short delay. Init caches the box objects
 * and the panel sprites, IFade shows ads and starts the opening text, and OnStick ends the stage.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class GameManager15 : BaseGameManager
{
	List<GameObject> boxs = new List<GameObject>();
	List<UISprite> panels = new List<UISprite>();
	GameObject stickbox;

	/// <summary>
	/// Bit mask of pressed panels: bit i is set while panels[i] shows its '_push' sprite.
	/// </summary>
	private int set_answer = 0;
	/// <summary>
	/// Target mask. 44 = 4 + 8 + 32, so panels 3, 4 and 6 must be pressed and the others left up,
	/// since OnStickBoxPanelN calls Check(N-1).
	/// </summary>
	private int answer = 44;
	private List<int> panelflags = new List<int>(){ 1,2,4,8,16,32 };
	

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

		stickbox = UpScreenGroup.GetUpObject("StickBox");
		stickbox.SetActive(true);

		boxs.Add( UpScreenGroup.GetUpObject("StickBoxClose") );
		boxs.Add( UpScreenGroup.GetUpObject("StickBoxOpen") );

		// One sprite per flag, numbered from 1, so panels[0] is 'StickBoxPanel1' and each list
		// index matches the bit position used in ButtonPress.
		for( int i = 1; i <= panelflags.Count; ++i ){
			panels.Add( UpScreenGroup.GetUpObject("StickBoxPanel" + i).GetComponent<UISprite>() );
		}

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
		yield return AddToStartStageTextSend( "ステージクリア", 0.02f, true );

		GetStageClear.EventStart(null);
	}

	/// <summary>アップスクリーンアイテムボックス</summary>
	/// <param name='itembox'>Itembox.</param>
	public override void ItemUpScreen(ItemBox itembox)
	{
		base.ItemUpScreen(itembox);

		if( itembox.ItemName.Contains("メモ") ) AddToStartStageTextSend( "Memo", "メモアップ" );
	}


	/// <summary>アイテムアップクリック</summary>
	public void OnMemo( GameObject obj )
	{
		obj.SetActive(false);

		GetItem.OnItemGetTwoString( "アイテム(メモ)","Memo", true );
		GetUpScreen.OnUpScreenName("Memo", false );

		AddToStartStageTextSend( "Memo", "メモアップ" );
	}

	public void OnStickBox()
	{
		GetUpScreen.OnUpScreenName("StickBox");

		// boxs[1] is the open box and becomes active only in IBoxOpen; its state picks which text
		// is shown.
		if( !boxs[1].activeSelf )	AddToStartCommonTextSend("StickBox", "テンキーアップ" );
		else	AddToStartCommonTextSend("StickBox", "なにかあった" );
	}

	public void OnStickBoxPanel1(){ Check(0); }

	public void OnStickBoxPanel2(){ Check(1); }

	public void OnStickBoxPanel3(){ Check(2); }

	public void OnStickBoxPanel4(){ Check(3); }

	public void OnStickBoxPanel5(){ Check(4); }

	public void OnStickBoxPanel6(){ Check(5); }


	private void Check(int buttonid)
	{
		if(ButtonPress(buttonid) == answer)
		{
			GetItem.ItemUsed( new string[]{"アイテム(メモ)"} );
			AudioController.Play("正解");
			StartCoroutine(IBoxOpen());
		}
		else	AudioController.Play("テンキー切り替え");
	}


	private int ButtonPress(int buttonid)
	{
		string spritename = panels[buttonid].spriteName;
		bool ispush = spritename.Contains("_push");

		// The sprite name holds the pressed state, so a second press strips '_push' and clears the
		// bit. Example: pressing panel index 2 while the mask is 40 gives 40 | 4 = 44.
		panels[buttonid].spriteName = ispush? spritename.Replace("_push",string.Empty) : spritename + "_push";

		if(!ispush)	set_answer |= panelflags[buttonid];
		else set_answer &= ~panelflags[buttonid];

		return set_answer;
	}

	/// <summary>ボックスを開けゲーム終わり</summary>
	private IEnumerator IBoxOpen()
	{
		// A short pause after the correct sound, before the box objects swap.
		yield return new WaitForSeconds(0.25f);
		ActiveChange( boxs[0], boxs[1] );
		AddToStartCommonTextSend("テンキー正解");
	}

	public void OnStick()
	{
		GetUpScreen.SelectUpScreenClose( string.Empty );
		GetUpScreen.OnUpScreenName("Stick");
		StartCoroutine(IStageClear());
	}

}
