/*
 * Marks a tappable stage object and caches its GameObject, filled by Init or on first read.
 */
using UnityEngine;

/// <summary>
/// ステージ上のタップできるオブジェクト（StageEventGroupが名前で探すための印）
/// </summary>
public class StageObjEvent : MonoBehaviour
{
	GameObject cachegameobj;

	public GameObject CacheGameObject
	{
		get
		{
			if (cachegameobj == null) { cachegameobj = gameObject; }
			return cachegameobj;
		}
	}

	public void Init()
	{
		cachegameobj = gameObject;
	}
}
