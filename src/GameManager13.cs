/*
 * Runs a stage in which green, red and yellow blocks are collected, put into a box close-up and
 * dragged onto matching target points. blocks, blocksprites and target_point share the index order
 * set in Init, so block i must land on point i. A drag is a sequence of calls. BlockTap records
 * the block and the grab offset. OnBlockDragStart then moves the block and clamps it inside the
 * box on each call. OnBlockDragEnd, which OnBlockRelease also reaches, snaps blocks that lie on
 * their points and clears the stage once all three do.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameManager13 : BaseGameManager
{
	/// <summary>
	/// Built in Init from the same objects as blocks, and used only to change draw depth.
	/// </summary>
	private List<UI2DSprite> blocksprites;
	private List<UI2DSprite> blocks = new List<UI2DSprite> ();
	private List<Transform> target_point = new List<Transform> ();
	private UI2DSprite blockbox;
	//// Drag Move
	private int move_flag = 0;
	/// <summary>
	/// Difference between the block's position and the tap point at grab time, so the block keeps
	/// its place under the finger instead of jumping to it.
	/// </summary>
	private Vector3 offset = Vector3.zero;
	/// <summary>
	/// Set only by BlockTap and cleared by OnBlockDragEnd. While it is false, OnBlockDragStart
	/// ignores calls.
	/// </summary>
	private bool isdrag;
	private int blockid;

	[ContextMenu ("Cache")]
	private void Cache ()
	{
		base.Cache ();
	}

	protected override IEnumerator Init ()
	{
		GetStageGroup.SetLocation ("自宅");
		GetStageGroup.ActiveStage ("居間");
		window.Init (TweenWindow.State.Close);

		blocks.Add (UpScreenGroup.GetUpObject ("InGreenBlock").GetComponent <UI2DSprite> ());
		blocks.Add (UpScreenGroup.GetUpObject ("InRedBlock").GetComponent <UI2DSprite> ());
		blocks.Add (UpScreenGroup.GetUpObject ("InYellowBlock").GetComponent <UI2DSprite> ());

		target_point.Add (UpScreenGroup.GetUpObject ("GreenPoint").transform);
		target_point.Add (UpScreenGroup.GetUpObject ("RedPoint").transform);
		target_point.Add (UpScreenGroup.GetUpObject ("YellowPoint").transform);

		blockbox = UpScreenGroup.GetUpObject ("BlockBox").GetComponent <UI2DSprite> ();
		blocksprites = (from block in blocks
			select block.GetComponent <UI2DSprite> ()).ToList ();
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
		GetUpScreen.SelectUpScreenClose (string.Empty);
		GetUpScreen.OnUpScreenName ("BlockBox", true);
		yield return AddToStartStageTextSend ("ステージクリア", 0.02f, true, true);
		GetStageClear.EventStart ();
	}

	public override void ItemUpScreen (ItemBox itembox)
	{
		base.ItemUpScreen (itembox);

		if (itembox.ItemName.Contains ("緑")) {
			AddToStartStageTextSend ("GreenBlock", "積み木アップ３つ共通", 0.02f, false, true);
		} else if (itembox.ItemName.Contains ("赤")) {
			AddToStartStageTextSend ("RedBlock", "積み木アップ３つ共通", 0.02f, false, true);
		} else if (itembox.ItemName.Contains ("黃")) {
			AddToStartStageTextSend ("YellowBlock", "積み木アップ３つ共通", 0.02f, false, true);
		}
	}

	public void OnBlockBox ()
	{
		AddToStartStageTextSend ("BlockBox", "箱アップ", 0.02f, false, true);
		GetUpScreen.OnUpScreenName ("BlockBox", true);
	}

	public void OnGreenBlock (GameObject obj)
	{
		obj.SetActive (false);
		GetItem.OnItemGetTwoString ("アイテム(緑積み木)", "GreenBlock", true);
		AddToStartStageTextSend ("GreenBlock", "積み木アップ３つ共通", 0.02f, false, true);
		GetUpScreen.OnUpScreenName ("GreenBlock", false);
	}

	public void OnRedBlock (GameObject obj)
	{
		obj.SetActive (false);
		GetItem.OnItemGetTwoString ("アイテム(赤積み木)", "RedBlock", true);
		AddToStartStageTextSend ("RedBlock", "積み木アップ３つ共通", 0.02f, false, true);
		GetUpScreen.OnUpScreenName ("RedBlock", false);
	}

	public void OnYellowBlock (GameObject obj)
	{
		obj.SetActive (false);
		GetItem.OnItemGetTwoString ("アイテム(黃積み木)", "YellowBlock", true);
		AddToStartStageTextSend ("YellowBlock", "積み木アップ３つ共通", 0.02f, false, true);
		GetUpScreen.OnUpScreenName ("YellowBlock", false);
	}

	public void OnUpBlockBox ()
	{
		// All depths return to 0 so that only the block placed by this tap is drawn above the
		// others.
		blocksprites.ForEach (sprite => {
			sprite.depth = 0;
		});
		// One block is placed per tap, checked in green, red, yellow order. The first block that
		// is still hidden and whose item is held is shown, raised and has its item used up.
		if (!blocks [0].gameObject.activeSelf && Session.GetBoolean ("アイテム(緑積み木)")) {
			blocks [0].SetActive (true);
			blocksprites [0].depth = 1;
			GetItem.ItemUsed (new string[] { "アイテム(緑積み木)" });
		} else if (!blocks [1].gameObject.activeSelf && Session.GetBoolean ("アイテム(赤積み木)")) {
			blocks [1].SetActive (true);
			blocksprites [1].depth = 1;
			GetItem.ItemUsed (new string[] { "アイテム(赤積み木)" });
		} else if (!blocks [2].gameObject.activeSelf && Session.GetBoolean ("アイテム(黃積み木)")) {
			blocks [2].SetActive (true);
			blocksprites [2].depth = 1;
			GetItem.ItemUsed (new string[] { "アイテム(黃積み木)" });
		}
	}

	public void OnUpGreenBlock ()
	{
		BlockTap (0);
	}

	public void OnUpRedBlock ()
	{
		BlockTap (1);
	}

	public void OnUpYellowBlock ()
	{
		BlockTap (2);
	}

	void BlockTap (int panelid)
	{
		offset = Vector3.zero;
		blockid = panelid;
		// Called before reading UITapPoint, as OnBlockDragStart also does.
		input.IsUIObject ();
		offset = blocks [panelid].cachedTransform.position - InputEventTrigger.UITapPoint;
		blocksprites.ForEach (sprite => {
			sprite.depth = 0;
		});
		// The grabbed block is raised above the others for the length of the drag.
		blocksprites [panelid].depth = 1;
		isdrag = true;
	}

	public void OnBlockDragStart ()
	{
		if (isdrag) {
			input.IsUIObject ();
			// The block follows the tap plus the grab offset in world space. Its local position is
			// then clamped so its whole rect stays inside the box, measured from the box centre.
			// Example: a box 400 wide gives w = 200. A block 100 wide at x = 180 has its right
			// edge at 230, past 200, so x becomes 150.
			blocks [blockid].cachedTransform.position = InputEventTrigger.UITapPoint + offset;
			var size = blocks [blockid].localSize;
			var pos = blocks [blockid].cachedTransform.localPosition;
			var w = blockbox.width / 2;
			var h = blockbox.height / 2;
			if (pos.x + size.x / 2 >= w) {
				pos.x = w - size.x / 2;
			} else if (pos.x - size.x / 2 <= -w) {
				pos.x = -w + size.x / 2;
			}

			if (pos.y + size.y / 2 >= h) {
				pos.y = h - size.y / 2;
			} else if (pos.y - size.y / 2 <= -h) {
				pos.y = -h + size.y / 2;
			}
			blocks [blockid].cachedTransform.localPosition = pos;
		}
	}

	public void OnBlockRelease ()
	{
		OnBlockDragEnd ();
	}

	public void OnBlockDragEnd ()
	{
		isdrag = false;
		offset = Vector3.zero;
		bool isclear = true;
		// On each release, every block is tested against its own point's collider bounds, not only
		// the dragged block. A block found inside is moved onto the point's position.
		for (int i = 0; i < target_point.Count && i < blocks.Count; i++) {
			var bounds = target_point [i].collider2D.bounds;
			var hit = bounds.Contains (blocks [i].cachedTransform.position);
			if (hit) {
				blocks [i].cachedTransform.position = target_point [i].position;
			}
			isclear &= hit;
		}
		// Clearing needs all blocks on their points at the same time. Every Collider2D on the
		// blocks is then disabled before the clear sequence starts.
		if (isclear) {
			blocks.ForEach (block => {
				block.GetComponents <Collider2D> ().ToList ().ForEach (coll => {
					coll.enabled = false;
				});
			});
			StartCoroutine (IStageClear ());
		}
	}
}
