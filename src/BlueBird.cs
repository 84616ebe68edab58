/*
 * Places a bird animation on one of the stage backgrounds and plays it after a delay. Init picks
 * the stage, parents the bird to that stage's background, hides it and starts the timer. Update
 * waits out the delay, then starts the flight with a per-frame chance. CompletedDestroy re-runs
 * Init, so the bird moves to a newly chosen stage and the cycle repeats.
 */
#define UNITY_ASSERTIONS
using System;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using BoardBackGround = StageEventGroup;

using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class BlueBird : MonoBehaviour
{

	// 公開プロパティ
	public GameObject CacheGameObject {
		get {
			if(_cachegameobj == null) {	_cachegameobj = gameObject; }
			return _cachegameobj;
		}
	}
	public int NowStageID { get; private set; }

	[SerializeField]
	private Animator anima;
	[SerializeField]
	private ParticleSystem kirakira;

	// private
	private GameObject _cachegameobj;					// ゲームオブジェクトのキャッシュ
	private string animakey;							// アニメーションキー
	private StageGroup stage;							//ステージ群
	private float time;									//ステージが始まってからの時間
	private int rate;									//設置するか
	private float update = -1;							//更新時間
	private bool isinit;								//初期化済みか
	private bool isanima;								//アニメーション中か

	public void Init()
	{
		if(stage == null) {
			stage = Singleton<StageGroup>.Instance;
		}

		int stageid = 0;
		// Random.Range(0, 100) returns 0 to 99, so 60 of 100 values keep the bird on the current
		// stage; otherwise any group index may be picked, including the current one.
		if(Random.Range(0, 100) < 60) {
			stageid = stage.NowStageID();
		}
		else {
			stageid = Random.Range(0, stage.GroupList.Count);
		}
		NowStageID = stageid;

		Transform trans = transform;
		trans.parent = stage.GroupList[stageid].BackGround;
		trans.localPosition = Vector3.right * 5 + Vector3.back * 2;
		trans.rotation = Quaternion.identity;
		trans.localScale = Vector3.one;

		time = Time.timeSinceLevelLoad;

		// update starts at -1, so the delay and chance are read from PlayerPrefs only on the first
		// Init, and later calls keep them.
		if(update < 0) {
			update = PlayerPrefs.GetFloat("birdupdate", 10);
			rate = PlayerPrefs.GetInt("birdrate", 100);
		}

		CacheGameObject.renderer.enabled = false;
		kirakira.gameObject.SetActive(false);
		isinit = true;
	}

	//アニメーションの開始
	private void AnimationStart()
	{
		if(CacheGameObject.activeInHierarchy) {
			AudioController.Play("鳥");
		}
		animakey = Random.Range(0, 100) < 50 ? "右方向アニメーション" : "左方向アニメーション";
		if(animakey == "左方向アニメーション") {
			// Mirrors the bird for the left flight; the next Init sets the world rotation back to
			// identity.
			CacheGameObject.transform.localRotation = Quaternion.Euler(0, 180, 0);
		}

		CacheGameObject.renderer.enabled = true;
		anima.Play(animakey);
		kirakira.gameObject.SetActive(true);
	}

	private void Update()
	{
		if(!isinit) { return; }

		//キラキラが終ったら
		if(!isanima && kirakira.gameObject.activeSelf && !kirakira.isPlaying) {
			kirakira.gameObject.SetActive(false);
		}

		//時間になったら開始
		float nowtime = Time.timeSinceLevelLoad - time;
		// rate is a percent tested on every frame past the delay; with the default 100 the flight
		// starts on the first such frame.
		if(nowtime >= update && Random.Range(0, 100) < rate && !isanima) {
			isanima = true;
			AnimationStart();
		}
	}

	//アニメーション後、破棄
	public void CompletedDestroy()
	{
		Init();
		time = Time.timeSinceLevelLoad;
		isanima = false;

		anima.Play("待機");
	}
}
