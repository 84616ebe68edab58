/*
 * Owns the list of slots and decides what taps on them mean. Adding fills the first empty slot in
 * list order, and using an item removes it together with its Session flag. A tap either selects a
 * slot and clears any other selection or, when the slot is already selected, opens its close-up
 * view. Each change of selection is reported to BaseGameManager through OnItem.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 持っているアイテムの管理
/// タップで選ぶ（枠が付く）、選んでいるものをもう一度タップでアップ画面。
/// 選んでいるかどうかはアイテムのタグ名でSessionに記録される。
/// </summary>
public class ItemManager : Singleton<ItemManager>
{
	[SerializeField]
	List<ItemBox> boxes;

	/// <summary>
	/// アイテムを手に入れる（空いている欄に入れる）
	/// </summary>
	/// <param name="itemtag">アイテムのタグ</param>
	/// <param name="upname">アップ画面の名前</param>
	/// <param name="issound">手に入れた音を鳴らすかどうか</param>
	public void OnItemGetTwoString(string itemtag, string upname, bool issound = true)
	{
		// An item already held is not added twice, and when every slot is full the item is dropped
		// without a sound.
		if (boxes.Any(box => box.ItemName == itemtag)) return;

		ItemBox empty = boxes.FirstOrDefault(box => box.IsEmpty);
		if (empty == null) return;

		if (issound) AudioController.Play("アイテムゲット");
		empty.SetItem(itemtag, upname);
	}

	/// <summary>
	/// アイテムを使ってなくす（持っていないものは無視）
	/// </summary>
	public void ItemUsed(params string[] itemtags)
	{
		foreach (ItemBox box in boxes.Where(box => !box.IsEmpty && itemtags.Contains(box.ItemName)))
		{
			// The Session flag keyed by the item's tag is cleared first, because Clear wipes the
			// name.
			Session.SetBoolean(box.ItemName, false);
			box.Clear();
		}
	}

	/// <summary>
	/// アイテムを使って枠を外す（アイテムは残る）
	/// </summary>
	public void ItemUsedToFrame(string itemtag)
	{
		foreach (ItemBox box in boxes.Where(box => box.ItemName == itemtag))
		{
			box.IsActiveFrame = false;
			// Only the frame and the flag go; the item stays in its slot.
			Session.SetBoolean(itemtag, false);
		}
	}

	/// <summary>
	/// アイテム欄のタップを受け付けるかどうか
	/// </summary>
	public void IsItemColl(bool enable)
	{
		boxes.ForEach(box => box.collider2D.enabled = enable);
	}

	/// <summary>
	/// アイテム欄がタップされた時
	/// </summary>
	public void OnItemBox(ItemBox itembox)
	{
		BaseGameManager manager = BaseGameManager.Instance;

		//選んでいるものをもう一度タップしたらアップ画面
		if (itembox.IsActiveFrame)
		{
			AudioController.Play("アップ");
			UpScreenGroup.Instance.OnUpScreenName(itembox.UpName);
			manager.ItemUpScreen(itembox);
			return;
		}

		AudioController.Play("タップ");

		//他のアイテムの枠を外す
		foreach (ItemBox box in boxes.Where(box => box != itembox && box.IsActiveFrame))
		{
			box.IsActiveFrame = false;
			manager.OnItem(box);
		}

		itembox.IsActiveFrame = true;
		manager.OnItem(itembox);
	}
}
