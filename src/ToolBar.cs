/*
 * Drives the stage toolbar: it shows or hides its rows, sets up the room arrows and the collection
 * mark, and moves between the rooms of the current location on an arrow tap. An arrow tap asks
 * BaseGameManager first and cycles rooms itself only when the manager's handler returns false;
 * OnStageMoveed runs in both cases.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ツールバー
/// 上段：メニューボタン、抽選券の枚数、コレクション追加のマーク
/// 下段：今いる場所の部屋を左右に移動する矢印
/// </summary>
public class ToolBar : MonoBehaviour
{
	public enum Type
	{
		Bottom,		//下段だけ
		All			//上段と下段
	}

	/// <summary>
	/// 上段
	/// </summary>
	[Serializable]
	public class Top
	{
		[SerializeField]
		GameObject obj;
		[SerializeField]
		UILabel ticketcount;

		public bool IsActive { get { return obj.activeSelf; } set { obj.SetActive(value); } }

		//抽選券の枚数
		public string TicketCountLabel { set { ticketcount.text = value; } }
	}

	[SerializeField]
	Top top;
	//下段
	[SerializeField]
	GameObject bottom;
	//左右の矢印
	[SerializeField]
	GameObject leftarrow;
	[SerializeField]
	GameObject rightarrow;
	//コレクション追加のマーク
	[SerializeField]
	GameObject collectionmark;

	public Top GetTop { get { return top; } }

	//コレクションに追加があったか
	public bool IsAddCollection { set { collectionmark.SetActive(value); } }

	/// <summary>
	/// 今いる場所に合わせて矢印を出す（部屋が一つなら出さない）
	/// </summary>
	public void Init()
	{
		// Arrows appear only when a StageGroup exists and has more than one room; the collection
		// mark follows a saved flag, where 1 means shown.
		bool ismove = StageGroup.Instance != null && StageGroup.Instance.GetLocation().Count > 1;
		leftarrow.SetActive(ismove);
		rightarrow.SetActive(ismove);
		IsAddCollection = PlayerPrefs.GetInt("コレクション追加", 0) == 1;
	}

	public void IsToolBarActive(Type type)
	{
		bottom.SetActive(true);
		if (type == Type.All) top.IsActive = true;
	}

	public void IsToolBarInActive(Type type)
	{
		// With Bottom, only the lower row is hidden and the top row stays as it was.
		bottom.SetActive(false);
		if (type == Type.All) top.IsActive = false;
	}

	//左の部屋へ
	public void OnLeftArrow()
	{
		AudioController.Play("タップ");
		BaseGameManager manager = BaseGameManager.Instance;
		if (!manager.OnLeftMove()) Move(-1);
		manager.OnStageMoveed();
	}

	//右の部屋へ
	public void OnRightArrow()
	{
		AudioController.Play("タップ");
		BaseGameManager manager = BaseGameManager.Instance;
		if (!manager.OnRightMove()) Move(1);
		manager.OnStageMoveed();
	}

	/// <summary>
	/// 今いる場所の部屋を順番に回る（端まで行ったら反対の端へ）
	/// </summary>
	void Move(int step)
	{
		StageGroup stage = StageGroup.Instance;
		List<int> rooms = stage.GetLocation();
		int index = rooms.IndexOf(stage.NowStageID());
		// Adding rooms.Count keeps the index non-negative. With 3 rooms at index 0 and step -1,
		// (0-1+3)%3 gives 2, the last room. If the current stage is not in the list, IndexOf gives
		// -1, and step 1 lands on index 0.
		int next = (index + step + rooms.Count) % rooms.Count;
		StageGroup.EventGroupActive(rooms[next]);
	}
}
