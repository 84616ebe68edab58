/*
 * Runs the stage-clear screen and its buttons. Awake reads random fade durations and the animation
 * switch from PlayerPrefs, hides the panels and attaches three TweenAlpha faders: index 0 on the
 * clear button, 1 and 2 on the background. EventStart records the clear in PlayerPrefs, logs it to
 * the server, shows the panel and plays faders 0 and 1. The follow-up panel in jointobj appears
 * when fader 1 ends if clearanima is on; otherwise it appears when fader 2, started by OnClear,
 * ends. The remaining handlers fade to white and load another scene or open external pages.
 */
#define UNITY_ASSERTIONS
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;
using BoardBackGround = StageEventGroup;

using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class StageClear : Singleton<StageClear> {

	// --- 構造体関係 -----------------------------------
	[Serializable]
	public struct StageNumber
	{
		public UISprite sprite;
		public UILabel label;

		public void SetNumber(string number)
		{
			if(sprite != null) {
				sprite.spriteName = number;
			}
			else if(label != null) {
				label.text = number;
			}
		}
	}

	[Serializable]
	public struct ClearObj
	{
		public GameObject obj;		//オブジェクト
		public GameObject bg;		//背景
		public UI2DSprite button;	//クリアボタン
	}

	[Serializable]
	struct Comic
	{
		public GameObject body;			//オブジェクト
		public List<GameObject> pages;	//コマ漫画のページ
	}

	// 公開プロパティ
	public bool IsClearButton {
		get {
			return clearobj.button.cachedGameObject.activeSelf;
		}
		set {
			clearobj.button.cachedGameObject.SetActive(value);
		}
	}
	public bool IsActive {
		get {
			return clearobj.obj.activeSelf;
		}
		set {
			clearobj.obj.SetActive(value);
		}
	}
	public bool IsJointActive {
		get {
			return jointobj.activeSelf;
			}
		set {
			jointobj.SetActive(value);
			// The clear button is hidden while the follow-up panel is shown and reshown when it is
			// hidden; the banner is hidden only when showing.
			IsClearButton = !value;

			if(Singleton<AdManager>.Instance != null && value) {
				Singleton<AdManager>.Instance.BannerHide();
			}
		}
	}

	[SerializeField]
	private ClearObj clearobj;		//クリア用オブジェクト
	[SerializeField]
	private GameObject bgcoll;		//ステージ幅取得用オブジェクト
	[SerializeField]
	private List<GameObject> snsicons;	//タグパート
	[SerializeField]
	private GameObject jointobj;	//交差させるオブジェクト
	[SerializeField]
	private StageNumber stagenumber;//表示するステージ番号
	[SerializeField]
	private Comic comic;			//コマ漫画のページ

	//パブリシティ
	[SerializeField]
	private List<GameObject> snspr;		//パブシティ
	[SerializeField]
	private GameObject notice;			//通知マーク

	//フェード
	private List<TweenAlpha> clearfade = new List<TweenAlpha>();
	private bool clearanima;		//アニメーションあり
	private float firstfadetime;	//フェードさせるまで
	private float fadetime;			//アニメーションの時間

	private void Awake()
	{
		//フェード時間設定
		string[] vect2str = PlayerPrefs.GetString("fadetime", "1,1.5").Split(',');
		float min = 0, max = 0;
		float.TryParse(vect2str[0], out min);
		float.TryParse(vect2str[1], out max);

		fadetime = Random.Range(min, max);

		vect2str = PlayerPrefs.GetString("firstfadetime", "1,1.5").Split(',');
		min = 0; max = 0;
		float.TryParse(vect2str[0], out min);
		float.TryParse(vect2str[1], out max);

		firstfadetime = Random.Range(min, max);
		clearanima = PlayerPrefs.GetString("clearanima", "off") == "on";

		if(IsActive) { IsActive = false; }
		if(IsJointActive) { IsJointActive = false;	}
		// Must run after the durations and clearanima are read, since it copies them into the
		// faders.
		ClearAnimationInit();
	}


	// 初期化
	public void EventStart(System.Action action = null)
	{
		if(!AdManager.IsAd) {
			snspr[1].SetActive(true);
		}
		else {
			snspr[Session.GetInt("自社PR", 0)].SetActive(true);
			snspr.ForEach(obj => { obj.SetActive(!obj.activeSelf); });
		}
		notice.SetActive(PlayerPrefs.GetInt("コレクション追加", 0) == 1);
		// The SNS icons show only while the second PR object is hidden.
		snsicons.ForEach(item => item.SetActive(!snspr[1].activeSelf));

		//落ちてくる画像ではタグが押せなくなっているのでオブジェクトコリジョンを有効にする
		Singleton<StageGroup>.Instance.IsObjColl = true;

		//サーバーに送信
		var data = new ActTransmission.PostData("clearstage", SceneManager.NowSceneID + 1);
		StartCoroutine(ActTransmission.DataTransmission.LogToServer(false, data));

		AudioController.Play("タップ");
		if(action != null) {
			action();
		}
		if(Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.IconHide();
		}

		//XMLの解放ステージ広告の数値を１つ足す
		int unlockindex = SceneManager.NowSceneID + 1;
		string keyword = PublicMethod.StringBuild("ステージ", unlockindex + 1, "_解放");
		PlayerPrefs.SetInt(keyword, 1);

		string clearkeyword = PublicMethod.StringBuild("ステージ", unlockindex, "_クリア");
		PlayerPrefs.SetInt(clearkeyword, 1);

		stagenumber.SetNumber(unlockindex.ToString());
		IsActive = true;
		bgcoll.SetActive(true);

		//フェードアニメーションを開始
		for(int i = 0; i < 2; i++) {
			clearfade[i].enabled = true;
			clearfade[i].PlayForward();
		}
	}

	//フェーダー初期化
	private void ClearAnimationInit()
	{
		// Index order matters: 0 is the button fader, while 1 and 2 both sit on the background and
		// run one after the other.
		UI2DSprite bg_sprite = clearobj.bg.GetComponent<UI2DSprite>();

		//フェード追加
		clearfade.Add(clearobj.button.cachedGameObject.AddComponent<TweenAlpha>());
		for(int i = 0; i < 2; i++) {
			clearfade.Add(clearobj.bg.AddComponent<TweenAlpha>());
		}

		//フェーダーは無効にしておく
		for(int i = 0; i < clearfade.Count; i++) {
			clearfade[i].enabled = false;
		}

		//初期化
		bg_sprite.alpha = 0;
		clearobj.button.alpha = 0;
		// The button stays untappable until its fade-in finishes and the callback re-enables the
		// collider.
		clearobj.button.collider2D.enabled = false;
		clearfade[0].from = 0;
		clearfade[0].to = 1;
		clearfade[0].duration = firstfadetime;
		clearfade[0].SetOnFinished(() => { clearobj.button.collider2D.enabled = true; });

		clearfade[1].from = 0;
		clearfade[1].to = 0.4f;
		clearfade[1].duration = firstfadetime;

		if(clearanima) {
			// With clearanima on, the follow-up panel appears as soon as the first background fade
			// ends, without waiting for OnClear.
			clearfade[1].SetOnFinished(() => {
				IsJointActive = true;
				// Clearing the session flag lets OnClear run again.
				Session.SetBoolean("クリアボタン", false);
				if(Singleton<AdManager>.Instance != null) {
					Singleton<AdManager>.Instance.RectangleShow("クリア時レクタングル");
				}
			});
		}
		else {
			// Fader 2 continues from fader 1's end value, 0.4, up to full opacity over fadetime.
			clearfade[2].from = clearfade[1].to;
			clearfade[2].to = 1;
			clearfade[2].duration = fadetime;
			clearfade[2].SetOnFinished(() => {
				IsJointActive = true;
				Session.SetBoolean("クリアボタン", false);
				if(Singleton<AdManager>.Instance != null) {
					Singleton<AdManager>.Instance.RectangleShow("クリア時レクタングル");
				}
			});
		}
	}

	//ステージセレクトへボタンが押された時
	public void OnStageSelect()
	{
		AudioController.Play("タップ");

		if(Singleton<AdManager>.Instance != null) {
			//レクタングルを非表示
			Singleton<AdManager>.Instance.RectangleHide();
		}

		FadeManager.SetColor(Color.white);
		StartCoroutine(Singleton<FadeManager>.Instance.Darkly("StageSelect", 0.25f));
	}

	//その他アプリボタンが押された時
	public void OnMoreApp()
	{
		if(Singleton<AdManager>.Instance != null) {
			AudioController.Play("タップ");
			Singleton<AdManager>.Instance.MoreAppShow();
		}
	}

	//シェアボタンが押された時
	public void OnShare()
	{
		AudioController.Play("タップ");
	}

	//シェアボタン閉じる
	public void OnShareClose()
	{
		AudioController.Play("タップ");
	}

	//不具合報告
	public void OnReport()
	{
		AdManager.IsExclusion = true;
		AudioController.Play("タップ");

		string mail = "bugreport@mail.example";

		//アプリ名と版数
		var subject = PublicMethod.StringBuild("android", " ", "1.0.1", " ", "脱出ぼくおね", "：不具合報告");
		// The subject is escaped before it is joined into the mailto URL.
		subject = PublicMethod.StringBuild(PublicMethod.MyEscapeURL(subject));
		var url = PublicMethod.StringBuild("mailto:", mail, "?subject=", subject);
		Application.OpenURL(url);
	}

	//クリアボタンが押された時
	public void OnClear()
	{
		AudioController.Play("タップ");
		// The session flag blocks repeat taps from the moment fader 2 starts until a fader
		// callback clears it.
		if(Session.GetBoolean("クリアボタン", false)) { return; }
		Session.SetBoolean("クリアボタン", true);

		//フェードアニメーションを開始
		clearfade[2].enabled = true;
		clearfade[2].PlayForward();
	}

	//自社PRになってる「花火養成所画像」を押され際
	public void OnHome()
	{
		AudioController.Play("タップ");

		if(Singleton<AdManager>.Instance != null) {
			//レクタングルを非表示
			Singleton<AdManager>.Instance.RectangleHide();
		}

		FadeManager.SetColor(Color.white);
		StartCoroutine(Singleton<FadeManager>.Instance.Darkly("Title", 0.25f));
	}

	//リトライボタンが押された時
	public void OnRetry()
	{
		AudioController.Play("タップ");

		if(Singleton<AdManager>.Instance != null) {
			//レクタングルを非表示
			Singleton<AdManager>.Instance.RectangleHide();
		}

		FadeManager.SetColor(Color.white);
		// Reloads the current scene by name.
		StartCoroutine(Singleton<FadeManager>.Instance.Darkly(SceneManager.NowSceneName, 0.25f));
	}

	//次へボタンが押された時
	public void OnNext()
	{
		AudioController.Play("タップ");

		if(Singleton<AdManager>.Instance != null) {
			//レクタングルを非表示
			Singleton<AdManager>.Instance.RectangleHide();
		}

		// Every fifth stage below 25 shows a comic page before moving on. For stage number 15 the
		// page index is 15/5-1 = 2; stage 25 goes straight to the next scene.
		if((SceneManager.NowSceneID + 1) % 5 == 0 && SceneManager.NowSceneID + 1 < 25) {
			jointobj.SetActive(false);
			comic.body.SetActive(true);
			int  pageindex = ((SceneManager.NowSceneID + 1) / 5) - 1;
			comic.pages[pageindex].SetActive(true);
		}
		else {
			NextScene();
		}
	}

	private void NextScene()
	{
		string nextscene = SceneManager.NextSceneName;
		FadeManager.SetColor(Color.white);
		StartCoroutine(Singleton<FadeManager>.Instance.Darkly(nextscene, 0.25f));
	}

	//レビュー
	public void OnReview()
	{
		AdManager.IsExclusion = true;
		Application.OpenURL(PlayerPrefs.GetString("reviewurl"));
	}

	//LINEスタンプボタンが押された時
	public void OnLineStamp()
	{
		//サーバーに送信
		var data = new ActTransmission.PostData("linestore", 1);
		StartCoroutine(ActTransmission.DataTransmission.LogToServer(false, data));

		AdManager.IsExclusion = true;
		string type = string.Empty;
		type = "appli";

		string mystoreurl = ServerExamination.BaseURL;
		mystoreurl = PublicMethod.StringBuild(mystoreurl, "webview", "/linestamp/linestamp.php");
		// type is always "appli", and the stored hash falls back to "none" when unset.
		mystoreurl = PublicMethod.StringBuild(mystoreurl, "?aid=", "YOUR_APP_ID", "&os=", "android", "&hash=", PlayerPrefs.GetString("hash", "none"), "&viewtype=inline", "&mode=", type);
		Application.OpenURL(mystoreurl);
	}

	//漫画ボタンが押された時
	public void OnComic()
	{
		AudioController.Play("タップ");
		// Loads the same next scene that OnNext loads for non-comic stages.
		NextScene();
	}
}
