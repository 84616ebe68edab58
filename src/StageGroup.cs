/*
 * Singleton that owns every stage group of the scene and tracks which one is shown. A group's
 * stage ID is its index in grouplist, which Init fills from the hierarchy. Awake finds the
 * object-collision child, maps each location name to its IDs and aligns anchors. The show methods
 * hide the current group, record the new one in nowobj and rebuild the Location text from location
 * and tag. Static wrappers forward to the instance.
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

public class StageGroup : Singleton<StageGroup>
{
	//公開プロパティ
	public List<StageEventGroup> GroupList {
		get {
			return grouplist;
		}
	}
	public static int GroupListCount {
		get {
			return Singleton<StageGroup>.Instance.grouplist.Count;
		}
	}
	public GameObject ObjColl {
		get;
		private set;
	}
	public Dictionary<string, List<int>>  LocationList {	//場所のリスト
		get {
			return locationlist;
		}
	}
	public bool IsObjColl {
		get {
			return ObjColl.activeSelf;
		}
		set {
			ObjColl.SetActive(value);
		}
	}
	public string Location {
		get;
		private set;
	}

	//グループリスト
	[SerializeField]
	private List<StageEventGroup> grouplist = new List<StageEventGroup>();
	//グループリストから場所分けしたリスト
	private Dictionary<string, List<int>> locationlist = new Dictionary<string, List<int>>();

	private string locationname;
	private GameObject nowobj;

	void Awake()
	{
		foreach(Transform tr in base.transform.Cast<Transform>().OrderBy(t=>t.name)) {
			// Only the first child tagged ObjColl in name order is kept.
			if(tr.tag == "ObjColl" && ObjColl == null) {
				ObjColl = tr.gameObject;
			}
		}

		// Awake does not call Init, so grouplist must already hold the serialized groups for the
		// IDs to be right.
		InitLocation();

		//シーン上のTk2dのアンカー位置揃え
		AnchorInit();
	}

	// 初期化
	public void Init()
	{
		// Uses the same three-level, name-ordered walk as StageEventGroup.Init; each found group
		// also rebuilds its own event list, even if it is already listed.
		grouplist.Clear();
		foreach(Transform tr in base.transform.Cast<Transform>().OrderBy(t=>t.name)) {
			AddList(tr);

			foreach(Transform tr1 in tr.Cast<Transform>().OrderBy(t=>t.name)) {
				AddList(tr1);

				foreach(Transform tr2 in tr1.Cast<Transform>().OrderBy(t=>t.name)) {
					AddList(tr2);
				}
			}
		}
	}

	//シーン上のTk2dのアンカー位置揃え
	private void AnchorInit()
	{
		for(int i = 0; i < grouplist.Count; i++) {
			grouplist[i].AnchorInit();
		}
	}


	//最初のステージだけ表示する
	public static void FirstEventGroupActive(int id)
	{
		Singleton<StageGroup>.Instance._FirstEventGroupActive(id);
	}

	//場所一覧から選択された時
	public static void EventGroupActive(int id)
	{
		Singleton<StageGroup>.Instance._EventGroupActive(id);
	}

	//場所と種類を指定して探し出す
	public static GameObject GetStage(string locationname, string stagetag)
	{
		return Singleton<StageGroup>.Instance._GetStage(locationname, stagetag);
	}

	//吹き出しボタンやアイテムなどの名前から取得
	public static GameObject GetStageObject(string objname)
	{
		return Singleton<StageGroup>.Instance._GetStageObject(objname);
	}

	//ステージタグを取得
	public static string StageTag(int id)
	{
		return Singleton<StageGroup>.Instance._StageTag(id);
	}

	//グループリストに追加
	private void AddList(Transform obj) {
		StageEventGroup ev = obj.GetComponent<StageEventGroup>();
		if(ev != null) {
			ev.Init();
			if(!grouplist.Contains(ev)) {
				grouplist.Add(ev);
			}
		}
	}

	//Location一覧を作る
	private void InitLocation()
	{
		// Each ID is the group's own index in grouplist, so groups of one location need not sit
		// next to each other: for locations A,B,A the IDs are A=[0,2] and B=[1].
		var glist = grouplist.GroupBy(g => g.Location).ToList();

		foreach(var group in glist) {
			List<int> ids = new List<int>();
			foreach(var value in group) {
				ids.Add(grouplist.IndexOf(value));
			}

			// GroupBy yields each location once, so replacement happens only when a key remains
			// from an earlier run.
			if(!locationlist.ContainsKey(group.Key)) {
				locationlist.Add(group.Key, ids);
			}
			else {
				locationlist[group.Key] = ids;
			}
		}
		// An empty key falls back to the first location the dictionary enumerates.
		SetLocation(string.Empty);
	}

	//場所一覧を返す
	public List<int> GetLocation()
	{
		return locationlist[locationname];
	}

	//場所一覧の終わりの番号
	public int GetLocationMaxID()
	{
		// IDs are stored in grouplist order, so the last and first entries are the highest and
		// lowest: for A=[0,2] these give 2 and 0.
		int maxcount = locationlist[locationname].Count;
		return locationlist[locationname][maxcount -1];
	}

	//場所一覧の始めの番号
	public int GetLocationMinID()
	{
		return locationlist[locationname][0];
	}

	//グループリストの要素と日本語表記の場所一覧のインデックスを合わせる
	public int GetLocationID(int id)
	{
		// Maps a position within the current location to a grouplist index: for A=[0,2], 1 gives
		// 2.
		return locationlist[locationname][id];
	}

	//場所を設定
	public void SetLocation(string key)
	{
		// An unknown key is logged unless it is empty, and the first location is selected instead;
		// with no locations, locationname stays unchanged.
		if(!locationlist.ContainsKey(key)) {
			if(!string.IsNullOrEmpty(key)) {
				Debug.Log("[" + key + "]そんな場所はないよー！");
			}
			foreach(string name in locationlist.Keys) {
				locationname = name;
				break;
			}
			return;
		}
		locationname = key;
	}

	//今のステージ番号
	public int NowStageID()
	{
		// Returns 0 when no stage is current, the same value as for the first group.
		for(int i = 0; i < grouplist.Count; i++) {
			if(nowobj != null && nowobj == grouplist[i].CacheGameObject) {
				return i;
			}
		}
		return 0;
	}

	//選択されたオブジェクトを表示する
	public void ActiveStage(string locationkey, string stagetag)
	{
		if(nowobj != null) { nowobj.SetActive(false); }

		//全て非表示で表示させるグループが決まった時だけオンにする
		for(int i = 0; i < grouplist.Count; i++) {
			// If several groups match, the last one becomes current; if none match, nowobj still
			// refers to the old, now hidden object.
			bool result = grouplist[i].Location == locationkey && grouplist[i].Tag == stagetag;
			grouplist[i].CacheGameObject.SetActive(result);
			if(result) {
				nowobj = grouplist[i].CacheGameObject;
				locationname = grouplist[i].Location;
				// Called for its update of Location; the returned tag is not used.
				_StageTag(i);
			}
		}
	}
	public void ActiveStage(string stagetag)
	{
		if(nowobj != null) { nowobj.SetActive(false); }

		//全て非表示で表示させるグループが決まった時だけオンにする
		for(int i = 0; i < grouplist.Count; i++) {
			// Matches by tag alone, across all locations.
			bool result = grouplist[i].Tag == stagetag;
			grouplist[i].CacheGameObject.SetActive(result);
			if(result) {
				nowobj = grouplist[i].CacheGameObject;
				locationname = grouplist[i].Location;
				_StageTag(i);
			}
		}
	}

	//リストから決めた表示
	private void _EventGroupActive(int id)
	{
		// Expects a current stage, for example one set by _FirstEventGroupActive; id is a
		// grouplist index, such as one from GetLocationID.
		nowobj.SetActive(false);

		nowobj = grouplist[id].CacheGameObject;
		nowobj.SetActive(true);

		Location = PublicMethod.StringBuild(grouplist[id].Location, "の", grouplist[id].Tag);
	}

	//最初今のステージを表示
	private void _FirstEventGroupActive(int id)
	{
		foreach(StageEventGroup g in grouplist) {
			if(g.CacheGameObject.activeSelf) {
				g.CacheGameObject.SetActive(false);
			}
		}

		// If a stage is already current, that stage is shown again and id is ignored.
		if(nowobj == null) {
			nowobj = grouplist[id].CacheGameObject;
		}
		nowobj.SetActive(true);
	}

	//場所と種類を指定して探し出す
	private GameObject _GetStage(string locationname, string stagetag)
	{
		for(int i = 0; i < grouplist.Count; i++) {
			if(grouplist[i].Location == locationname && grouplist[i].Tag == stagetag) {
				return grouplist[i].CacheGameObject;
			}
		}
		return null;
	}

	//吹き出しボタンやアイテムなどの名前から取得
	private GameObject _GetStageObject(string objname)
	{
		for(int i = 0; i < grouplist.Count; i++) {
			for(int j = 0; j < grouplist[i].EventList.Count; j++) {
				GameObject obj = grouplist[i].EventList[j].CacheGameObject;
				// Searches every group's event list, and the first GameObject with that exact name
				// wins, in grouplist order and then list order.
				if(obj.name == objname) {
					return obj;
				}
			}
		}
		return null;
	}

	//ステージタグを取得
	private string _StageTag(int id)
	{
		string stagetag = string.Empty;

		// An out-of-range id returns a fixed marker string and leaves Location unchanged.
		if(id < grouplist.Count) {
			stagetag = grouplist[id].Tag;

			Location = PublicMethod.StringBuild(grouplist[id].Location, "の", grouplist[id].Tag);
		}
		else {
			stagetag = "バグです";
		}

		return stagetag;
	}
}
