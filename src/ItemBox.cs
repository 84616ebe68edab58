/*
 * Holds one inventory slot: SetItem fills it and shows the icon, Clear empties it, and a tap on a
 * filled slot is passed to ItemManager. The item tag also serves as the icon's sprite name, and an
 * empty or null ItemName is what marks the slot as free.
 */
using UnityEngine;

/// <summary>
/// アイテム欄の一つ
/// </summary>
public class ItemBox : MonoBehaviour
{
	//アイテムの絵
	[SerializeField]
	UISprite icon;
	//選んでいる時の枠
	[SerializeField]
	GameObject frame;

	//アイテムのタグ（空なら何も入っていない）
	public string ItemName { get; private set; }
	//アップ画面の名前
	public string UpName { get; private set; }

	public bool IsActiveFrame { get { return frame.activeSelf; } set { frame.SetActive(value); } }
	public bool IsEmpty { get { return string.IsNullOrEmpty(ItemName); } }

	/// <summary>
	/// アイテムを入れる
	/// </summary>
	public void SetItem(string itemtag, string upname)
	{
		ItemName = itemtag;
		UpName = upname;
		icon.spriteName = itemtag;
		icon.SetActive(true);
		// A newly filled slot starts out unselected.
		IsActiveFrame = false;
	}

	/// <summary>
	/// 空にする
	/// </summary>
	public void Clear()
	{
		ItemName = string.Empty;
		UpName = string.Empty;
		icon.SetActive(false);
		IsActiveFrame = false;
	}

	public void OnItemBox()
	{
		// Taps on an empty slot do nothing.
		if (!IsEmpty) ItemManager.Instance.OnItemBox(this);
	}
}
