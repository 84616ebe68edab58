/*
 * Represents one stage in the scene: a location name, a tag, a background transform and a list of
 * StageObjEvent components found below it. Init rebuilds that list in name order, initialising
 * each newly listed event. Awake aligns the direct children's tk2d camera anchors to the main
 * camera.
 */
#define UNITY_ASSERTIONS
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using BoardBackGround = StageEventGroup;

using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class StageEventGroup : MonoBehaviour
{
	// 公開プロパティ
	public string Location {	//場所の名前
		get {
			return _location;
		}
	}
	public string Tag {			//その場所につけたタグ
		get {
			return _tag;
		}
	}
	public List<StageObjEvent> EventList	//StageObjEventリスト
	{
		get {
			return list;
		}
	}
	public GameObject CacheGameObject {		//キャッシュされたゲームオブジェクト
		get {
			if(cachegameobj == null) {	cachegameobj = gameObject; }
			return cachegameobj;
		}
	}
	public Transform CacheTransform {		//キャッシュされたトランスフォーム
		get {
			if(cachetransform == null) {	cachetransform = transform; }
			return cachetransform;
		}
	}
	public string ObjName {		//オブジェクト名
		get {
			return CacheGameObject.name;
		}
	}
	public Transform BackGround {	//背景
		get {
			return background;
		}
	}
	public SpriteRenderer BackGroundSprite {	//スプライトレンダラ
		get {
			if(background_sprite == null) {
				background_sprite = background.GetComponent<SpriteRenderer>();
			}
			return background_sprite;
		}
	}

	// インスペクタから取得
	[SerializeField]
	private string _location;
	[SerializeField]
	private string _tag;

	//このリストをソート描画順を決める
	[SerializeField, HideInInspector]
	private List<StageObjEvent> list = new List<StageObjEvent>();

	[SerializeField]
	private Transform background;		//背景
	private SpriteRenderer background_sprite;

	// private
	private GameObject cachegameobj;
	private Transform cachetransform;
	[HideInInspector]
	public bool check;					//checkを使った時trueにしてオブジェクトに簡単にアクセスしたり、仕様確認用

	/// -------- エディター作業用メソッド --------
	//背景設定
	[ContextMenu("BackGroundInit")]
	void BackGroundInit()
	{
		// Editor helper: only when no background is set, it takes the first direct child tagged
		// BackGround in name order.
		if(background == null) {
			foreach(Transform tr in CacheTransform.Cast<Transform>().OrderBy(t=>t.name)) {
				if(tr.tag == "BackGround") {
					background = tr;
					break;
				}
			}
		}
	}
	/// -------- エディター作業用メソッド終り --------

	void Awake()
	{
		//シーン上のTk2dのアンカー位置揃え
		AnchorInit();
	}

	/// <summary>
	/// オブジェクトのリストを作成する用の初期化メソッド
	/// </summary>
	public void Init()
	{
		list.Clear();
		// Walks direct children, grandchildren and great-grandchildren depth-first by name, so
		// deeper objects are not found. For children A and B where A has A1, the order is A, A1,
		// B.
		foreach(Transform tr in base.transform.Cast<Transform>().OrderBy(t => t.name)) {
			AddList(tr);

			foreach(Transform tr1 in tr.Cast<Transform>().OrderBy(t => t.name)) {
				AddList(tr1);

				foreach(Transform tr2 in tr1.Cast<Transform>().OrderBy(t=>t.name)) {
					AddList(tr2);
				}
			}
		}
	}

	//シーン上のTk2dのアンカー位置揃え
	public void AnchorInit()
	{
		// 全ての子の並べてあるアンカーの変更処理
		foreach(Transform bg in CacheTransform.Cast<Transform>().OrderBy(t => t.name)) {
			// Only direct children are checked. Each anchor is pinned to the main camera's centre
			// with no pixel offset and refreshed at once, so the change applies this frame.
			tk2dCameraAnchor camanchor = bg.GetComponent<tk2dCameraAnchor>();
			if(camanchor != null) {
				camanchor.AnchorCamera = Camera.main;
				camanchor.AnchorOffsetPixels = Vector2.zero;
				camanchor.AnchorPoint = tk2dBaseSprite.Anchor.MiddleCenter;
				camanchor.ForceUpdateTransform();
			}
		}
	}

	//リストに追加
	private void AddList(Transform obj) {
		StageObjEvent evobj = obj.GetComponent<StageObjEvent>();
		// Duplicates are skipped, so an event is initialised only the first time it is added in
		// each Init call.
		if(evobj != null && !list.Contains(evobj)) {
			evobj.Init();
			list.Add(evobj);
		}
	}
}
