/*
 * Keeps an ordered stack of the open close-up screens, taken from this object's direct children,
 * and a second list marking which of them replay their text when uncovered. Opening pushes a
 * screen to the top, and Close removes it. GetUpObject searches all descendants by name, not only
 * the screens themselves.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// アップ画面の管理
/// 子オブジェクトがそれぞれのアップ画面で、開いた順に重なる。
/// 上のアップ画面が閉じて下のアップ画面が見えたら、そのアップ画面のテキストを
/// BaseGameManager.OnUpScreenClose("Up" + 名前) でもう一度出す。
/// </summary>
public class UpScreenGroup : Singleton<UpScreenGroup>
{
	//開いているアップ画面（後ろが一番上）
	List<GameObject> openlist = new List<GameObject>();
	//見えた時にテキストを出し直すアップ画面
	List<GameObject> retextlist = new List<GameObject>();

	//アップ画面が開いているかどうか
	public bool IsUpScreen { get { return openlist.Count > 0; } }

	//一番上のアップ画面の名前（無ければ空）
	public string NowUpScreenName { get { return IsUpScreen ? openlist[openlist.Count - 1].name : string.Empty; } }

	/// <summary>
	/// アップ画面の中のオブジェクトを名前で探す（非表示のものも）
	/// </summary>
	public static GameObject GetUpObject(string objname)
	{
		return Find(Instance.transform, objname);
	}

	static GameObject Find(Transform parent, string objname)
	{
		// Depth-first in child order: a match deep under an earlier child wins over one in a later
		// child.
		foreach (Transform child in parent)
		{
			if (child.name == objname) return child.gameObject;
			GameObject found = Find(child, objname);
			if (found != null) return found;
		}
		return null;
	}

	/// <summary>
	/// アップ画面を開く
	/// </summary>
	/// <param name="name">アップ画面の名前</param>
	/// <param name="isretext">上のアップ画面が閉じて見えた時にテキストを出し直すかどうか</param>
	public void OnUpScreenName(string name, bool isretext = true)
	{
		GameObject obj = transform.Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
		if (obj == null)
		{
			Debug.Log(PublicMethod.StringBuild("[", name, "]そんなアップ画面はないよー！"));
			return;
		}
		// Removing first means that reopening a screen that is already open moves it to the top
		// instead of adding it twice; its retext flag is replaced in the same way.
		openlist.Remove(obj);
		openlist.Add(obj);
		retextlist.Remove(obj);
		if (isretext) retextlist.Add(obj);
		obj.SetActive(true);
	}

	/// <summary>
	/// 一番上のアップ画面を閉じる（閉じるボタン）
	/// </summary>
	public void OnUpScreenClose()
	{
		if (IsUpScreen)
		{
			AudioController.Play("タップ");
			Close(openlist[openlist.Count - 1]);
		}
	}

	/// <summary>
	/// 指定したアップ画面を閉じる（名前が空なら全て）
	/// </summary>
	public void SelectUpScreenClose(string name = "")
	{
		if (string.IsNullOrEmpty(name))
		{
			AllUpScreenClose();
			return;
		}
		GameObject obj = openlist.FirstOrDefault(g => g.name == name);
		if (obj != null) Close(obj);
	}

	/// <summary>
	/// 全てのアップ画面を閉じる
	/// </summary>
	public void AllUpScreenClose()
	{
		// Closes without the uncover replay, and the retext flags stay as they are until each
		// screen is opened again.
		openlist.ForEach(obj => obj.SetActive(false));
		openlist.Clear();
	}

	void Close(GameObject obj)
	{
		// Only closing the top screen uncovers another one; closing a screen below the top leaves
		// the visible screen unchanged and triggers no replay.
		bool istop = obj == openlist[openlist.Count - 1];
		obj.SetActive(false);
		openlist.Remove(obj);

		//下のアップ画面が見えたらそのテキストを出す
		if (istop && IsUpScreen)
		{
			GameObject now = openlist[openlist.Count - 1];
			if (retextlist.Contains(now) && BaseGameManager.Instance != null)
			{
				BaseGameManager.Instance.OnUpScreenClose(PublicMethod.StringBuild("Up", now.name));
			}
		}
	}
}
