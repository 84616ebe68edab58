using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// ゲームの基本動作が詰まっているクラス
/// </summary>
public class BaseGameManager : Singleton<BaseGameManager>
{
	//タップの操作をするクラス
	protected InputEventTrigger input = null;

	//背景のエフェクトを出すクラス
	protected BackGroundEffect bgeffect = null;

	//シーン遷移の間のクラス
	protected StageFade stagefade = null;

	//こもかりちゃんの応援をするクラス
	protected RandomTicket r_ticket = null;

	//抽選券の枚数
	private int lottery_ticket = 0;

	/// <summary>
	/// 抽選券の枚数
	/// </summary>
	public int TicketCount
	{
		get { return this.lottery_ticket; }
		set
		{
			// An unchanged value returns early, so the save and the label update are skipped when
			// nothing differs.
			if (this.lottery_ticket == value) return;
			this.lottery_ticket = value;

			//プレイ中の抽選券の枚数を記録
			PlayerPrefs.SetInt("抽選券", this.lottery_ticket);

			//UIの抽選券の枚数を更新
			if (this.GetUI != null) this.GetUI.GetToolBar.GetTop.TicketCountLabel = this.lottery_ticket.ToString();
		}
	}

	//福引で「はずれ」か「抽選券」を少しだけ押すボタン
	protected GameObject lottery_start = null;

	//福引で「はずれ」か「抽選券」
	protected UISprite lottery_ball = null;

	//お母ちゃんの部屋の窓のウィンドウ
	protected TweenWindow window = null;

	//ケロタンのマフラーのオブジェクト
	protected GameObject kerotan_muffler = null;
	//アップ用ケロタンのマフラーオブジェクト
	protected GameObject up_kerotan_muffler = null;

	//ブランケットのオブジェクト
	protected GameObject blanket = null;

	//一時停止してるかどうか
	public bool IsPause { get; protected set; }

	//テキスト送りのコルーチンメソッドを保管するためのコレクション
	protected Dictionary<string, IEnumerator> textsend = new Dictionary<string, IEnumerator>();

	//テキスト送りタグの保管するコレクション
	protected Dictionary<string, string> uptext = new Dictionary<string, string>();

	/// <summary>
	/// 起動時処理
	/// </summary>
	protected virtual void Awake() { }

	/// <summary>
	/// 開始
	/// </summary>
	private IEnumerator Start()
	{
		//フェード暗転
		FadeManager.SetActive(true, 1.0f);
		FadeManager.LoadingStart();

		/*
		 *子オブジェクトのコンポーネント取得
		 *UnityでGameObjectが出来上がる前にコンポーネントを取得すると必ずエラーになるのでここで予めコンポーネントを取得しておく
		 */
		input = this.transform.GetComponentInChildren<InputEventTrigger>();
		stagefade = this.transform.GetComponentInChildren<StageFade>();
		bgeffect = this.transform.GetComponentInChildren<BackGroundEffect>();
		r_ticket = this.transform.GetComponentInChildren<RandomTicket>();
		window = this.transform.GetComponentInChildren<TweenWindow>();

		//シーンの管理初期化
		SceneManager.Init();

		//シングルクラスの変数を最初にセット
		this.GetUI = Singleton<UIManager>.Instance;
		this.GetTextWindow = Singleton<TextWindow>.Instance;
		this.GetItem = Singleton<ItemManager>.Instance;
		this.GetCommonText = GameDataExtension.Data.CommonText;
		this.GetStageText = GameDataExtension.Data.StageText;
		this.GetFade = Singleton<FadeManager>.Instance;
		this.GetStageGroup = Singleton<StageGroup>.Instance;
		// Collision is forced on at start, because an open detail view would otherwise block the
		// change.
		this.GetStageGroup.IsObjColl = true;			//詳細情報が表示されてた場合変更できないのでステージオブジェクトを全て当たり判定をあるように変更
		// The effect anchors to the first group's background, so GroupList must not be empty.
		this.bgeffect.SetPoint(this.GetStageGroup.GroupList[0].BackGroundSprite);
		this.GetUpScreen = Singleton<UpScreenGroup>.Instance;
		this.GetStageClear = Singleton<StageClear>.Instance;

		//テキスト取得用のデータを設定
		this.SetText();

		//シーンによって動かす処理を分ける
		if ((SceneManager.NowSceneID + 1) >= 14 && (SceneManager.NowSceneID + 1) != 17)
		{
			//ケロタンのオブジェクトをわざと取得
			this.kerotan_muffler = StageGroup.GetStageObject("ケロタンのマフラー");
			this.up_kerotan_muffler = UpScreenGroup.GetUpObject("KerotanMuffler");

			if ((SceneManager.NowSceneID + 1) >= 15)
			{
				//ステージ全員にケロタンのマフラーを見えるようにする
				if (this.kerotan_muffler != null) this.kerotan_muffler.SetActive(true);
				//アップもケロタンのマフラーを見えるようにする
				if (this.up_kerotan_muffler != null) this.up_kerotan_muffler.SetActive(true);
			}
		}

		//ブランケットのオブジェクトをわざと取得
		if ((SceneManager.NowSceneID + 1) >= 18)
		{
			this.blanket = StageGroup.GetStageObject("ブランケット");

			//ステージ全員にブランケットを見えるようにする
			if ((SceneManager.NowSceneID + 1) >= 19)
			{
				// There is no null check here, unlike the muffler. From scene 19 on, a missing
				// blanket object throws.
				this.blanket.SetActive(true);
			}
		}

		//[福引＊抽選券]で使用する「はじめますボタン」を取得
		if (this.lottery_start == null) this.lottery_start = UpScreenGroup.GetUpObject("LotteryStart");
		//[福引＊抽選券]で使用する抽選玉のスプライトを取得
		if (this.lottery_ball == null) this.lottery_ball = UpScreenGroup.GetUpObject("LotteryBall").GetComponent<UISprite>();

		//初期化処理
		yield return this.StartCoroutine(this.Init());

		//青い鳥をステージの背景に置く
		this.transform.GetComponentInChildren<BlueBird>().Init();

		//シーンとＵＩのセット
		this.GetUI.Init();

		//抽選券の枚数を取得して表示する
		this.TicketCount = PlayerPrefs.GetInt("抽選券", this.lottery_ticket);

		//明転処理
		yield return this.StartCoroutine(this.IFade());
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected virtual IEnumerator Init()
	{
		yield return null;
	}

	/// <summary>
	/// フェードの処理
	/// </summary>
	protected virtual IEnumerator IFade()
	{
		// The loading indicator is stopped before the brighten starts, so it is not visible over
		// the revealed scene.
		FadeManager.LoadingStop();
		yield return this.StartCoroutine(this.GetFade.Brightly());
	}

	/// <summary>
	/// テキストをセット
	/// </summary>
	protected virtual void SetText() { }

	//==============================
	//             Obj
	//==============================

	/// <summary>
	/// 指定したゲームオブジェクトをアクティブ状態にする
	/// </summary>
	/// <param name="obj">ゲームオブジェクト</param>
	public void ObjActive(GameObject obj)
	{
		obj.SetActive(true);
	}

	/// <summary>
	/// 指定したゲームオブジェクトを非アクティブ状態にする
	/// </summary>
	/// <param name="obj">ゲームオブジェクト</param>
	public void ObjInActive(GameObject obj)
	{
		obj.SetActive(false);
	}

	/// <summary>
	/// 削除時に行われる処理
	/// </summary>
	protected virtual void OnDestroy()
	{
		//セッションの削除
		Session.AllDelete();

		//オープニングが終了したつもりを記録
		Session.SetBoolean("オープニング", true);

		//テキスト送りの処理を全て停止する
		AllStopSendMethod();
	}

	/// <summary>
	/// gameStageManager用の変数
	/// </summary>

	//UIを管理するクラスの取得用
	protected UIManager GetUI { get; private set; }
	//テキストウィンドウを管理するクラスの取得用
	protected TextWindow GetTextWindow { get; private set; }
	//共通テキストを管理するクラスの取得用
	protected TextData GetCommonText { get; private set; }
	//ステージテキストを管理するクラスの取得用
	protected TextData GetStageText { get; private set; }
	//フェードを管理するクラスの取得用
	protected FadeManager GetFade { get; private set; }
	//アイテムを管理するクラスの取得用
	protected ItemManager GetItem { get; private set; }
	//ステージオブジェクト全てを管理するクラスの取得用
	protected StageGroup GetStageGroup { get; private set; }
	//アップ画面のオブジェクトを管理するクラスの取得用
	protected UpScreenGroup GetUpScreen { get; private set; }
	//ゲームをクリアしたかどうか判定して変更するクラスの取得用
	protected StageClear GetStageClear { get; private set; }

	/// <summary>
	/// ゲームの一時停止、再開
	/// </summary>
	/// <param name="pauseStatus">一時停止うかどうか</param>
	protected virtual void OnApplicationPause(bool pauseStatus)
	{
		// Pause only sets the flag. On resume, the ad is shown only if a pause was recorded, so a
		// resume without a prior pause shows no ad.
		if (pauseStatus) //一時停止中
		{
			//一時停止に変更
			if (!this.IsPause) this.IsPause = true;

		}  else//起動中
		{
			//起動中に変更
			if (this.IsPause)
			{
				this.IsPause = false;

				if (Singleton<AdManager>.Instance != null) Singleton<AdManager>.Instance.GoodAdShow();
			}
		}
	}

	/*
	 * ここから共通メソッド
	 */

	/// <summary>
	/// タップ機能を持つゲームオブジェクトのトランスフォーム参照用
	/// </summary>
	[System.Serializable]
	protected struct TweenObj
	{
		public Transform transform;
		public SpriteRenderer render;
		public TweenPosition pos;
		public TweenColor color;
	}

	protected TweenObj GetTweenObj(GameObject obj)
	{
		return new TweenObj()
		{
			transform = obj.transform,
			render = obj.GetComponent<SpriteRenderer>(),
			pos = obj.GetComponent<TweenPosition>(),
			color = obj.GetComponent<TweenColor>()
		};
	}

	//////////
	//テキスト送り
	//////////

	/// <summary>
	/// ステージのテキストを表示する
	/// </summary>
	/// <param name="data">ステージテキストのデータクラス(tagではない)</param>
	/// <param name="sendtime">テキスト送りのスピード（数が大きいとスローで再生）</param>
	/// <param name="isEnd_uicoll">テキスト送り終了後にみんなの当たり判定を有効にするかどうか</param>
	/// <param name="startmetod">テキストが送られる前処理</param>
	/// <param name="endmetod">テキストが送られた後の処理</param>
	/// <returns>テキスト送り処理</returns>
	protected IEnumerator GetStageTextSend(List<TextData.Data.Content.Line> data, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, Func<IEnumerator> startmetod = null, Func<IEnumerator> endmetod = null)
	{
		return this.GetTextWindow.TextSend(data, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod);
	}

	/// <summary>
	/// ステージのテキストを表示する
	/// </summary>
	/// <param name="texttag">テキストのタグ名</param>
	/// <param name="sendtime">テキスト送りのスピード（数が大きいとスローで再生）</param>
	/// <param name="isEnd_uicoll">テキスト送り終了後にみんなの当たり判定を有効にするかどうか</param>
	/// <param name="startmetod">テキストが送られる前の処理</param>
	/// <param name="endmetod">テキストが送られた後の処理</param>
	/// <returns>テキスト送り処理</returns>
	protected IEnumerator GetStageTextSend(string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, Func<IEnumerator> startmetod = null, Func<IEnumerator> endmetod = null)
	{
		List<TextData.Data.Content.Line> data = this.GetStageText.GetText(texttag);
		return this.GetStageTextSend(data, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod);
	}

	/// <summary>
	/// 共通のテキストを表示する
	/// </summary>
	/// <param name="data">共通テキストのデータクラス(tagではない)</param>
	/// <param name="sendtime">テキスト送りのスピード（数が大きいとスローで再生）</param>
	/// <param name="isEnd_uicoll">テキスト送り終了後にみんなの当たり判定を有効にするかどうか</param>
	/// <param name="startmetod">テキストが送られる前処理</param>
	/// <param name="endmetod">テキストが送られた後の処理</param>
	/// <returns>テキスト送り処理</returns>
	protected IEnumerator GetCommonTextSend(List<TextData.Data.Content.Line> data, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, Func<IEnumerator> startmetod = null, Func<IEnumerator> endmetod = null)
	{
		return this.GetTextWindow.TextSend(data, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod);
	}

	/// <summary>
	/// 共通のテキストを表示する
	/// </summary>
	/// <param name="texttag">テキストのタグ名</param>
	/// <param name="sendtime">テキスト送りのスピード（数が大きいとスローで再生）</param>
	/// <param name="isEnd_uicoll">テキスト送り終了後にみんなの当たり判定を有効にするかどうか</param>
	/// <param name="startmetod">テキストが送られる前の処理</param>
	/// <param name="endmetod">テキストが送られた後の処理</param>
	/// <returns>テキスト送り処理</returns>
	protected IEnumerator GetCommonTextSend(string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, Func<IEnumerator> startmetod = null, Func<IEnumerator> endmetod = null)
	{
		List<TextData.Data.Content.Line> data = this.GetCommonText.GetText(0, texttag);
		return this.GetCommonTextSend(data, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod);
	}

	/// <summary>
	/// テキスト表記の処理を追加する
	/// </summary>
	/// <param name="texttag">保持用テキストタグ</param>
	/// <param name="sendmethod">テキスト送りのメソッド</param>
	protected void AddTextSend(string texttag, IEnumerator sendmethod)
	{
		if(!this.textsend.ContainsKey(texttag))
		{
			this.textsend.Add(texttag, sendmethod);
		}
		else if(this.textsend[texttag].GetHashCode() != sendmethod.GetHashCode())
		{
			this.textsend[texttag] = sendmethod;
		}
	}

	/// <summary>
	/// 監督が指定する台詞を出したい時に使うやつ（ステージタグ）
	/// </summary>
	/// <param name="texttag">テキストのタグ</param>
	/// <param name="sendtime">テキスト送りのスピード（数が大きいとスローで再生）</param>
	/// <param name="isEnd_uicoll">テキスト送り終了後にみんなの当たり判定を有効にするかどうか</param>
	/// <param name="startmetod">テキストが送られる前の処理</param>
	/// <param name="endmetod">テキストが送られた後の処理</param>
	protected Coroutine AddToStartStageTextSend(string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, Func<IEnumerator> startmetod = null, Func<IEnumerator> endmetod = null)
	{
		//起動しているメソッドを全て止める
		this.AllStopSendMethod();

		//指定メソッドを追加して起動する
		this.AddTextSend(texttag, this.GetStageTextSend(texttag, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod));
		// The coroutine is started from the dictionary entry that AddTextSend just stored or
		// replaced, so AllStopSendMethod can reach it later by the same reference.
		return this.StartCoroutine(this.textsend[texttag]);
	}

	/// <summary>
	/// 監督が指定する台詞を出したい時に使うやつ（ステージタグ）
	/// </summary>
	/// <param name="data">ステージテキストのデータクラス(tagではない)</param>
	/// <param name="sendtime">テキスト送りのスピード（数が大きいとスローで再生）</param>
	/// <param name="isEnd_uicoll">テキスト送り終了後にみんなの当たり判定を有効にするかどうか</param>
	/// <param name="startmetod">テキストが送られる前の処理</param>
	/// <param name="endmetod">テキストが送られた後の処理</param>
	protected Coroutine AddToStartStageTextSend(List<TextData.Data.Content.Line> data, string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, Func<IEnumerator> startmetod = null, Func<IEnumerator> endmetod = null)
	{
		//起動しているメソッドを全て止める
		this.AllStopSendMethod();

		//指定メソッドを追加して起動する
		this.AddTextSend(texttag, this.GetStageTextSend(data, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod));
		return this.StartCoroutine(this.textsend[texttag]);
	}

	/// <summary>
	/// アップ画面にセットするテキスト送り
	/// </summary>
	/// <param name="obj_name">オブジェクト名</param>
	/// <param name="texttag">テキストのタグ</param>
	/// <param name="sendtime">テキスト送りのスピード（数が大きいとスローで再生）</param>
	/// <param name="isend_uicoll">テキスト送り終了後にみんなの当たり判定を有効にするかどうか</param>
	/// <param name="startmetod">テキストが送られる前の処理</param>
	/// <param name="endmetod">テキストが送られた後の処理</param>
	protected Coroutine AddToStartStageTextSend(string obj_name, string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, Func<IEnumerator> startmetod = null, Func<IEnumerator> endmetod = null)
	{
		//起動しているメソッドを全て止める
		this.AllStopSendMethod();

		// With a null or empty obj_name, no close-up mapping is stored, and the text only plays
		// now.
		if (!string.IsNullOrEmpty(obj_name))
		{
			//オブジェクトに紐付いてるテキストタグを登録
			string tag = string.Format("Up{0}", obj_name);

			if (!this.uptext.ContainsKey(tag))
			{
				this.uptext.Add(tag, texttag);
			}
			else
			{
				this.uptext[tag] = texttag;
			}
		}

		//指定メソッドを追加して起動する
		this.AddTextSend(texttag, this.GetStageTextSend(texttag, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod));
		return this.StartCoroutine(this.textsend[texttag]);
	}
		
	/// <summary>
	/// アップ画面にセットするテキスト送り
	/// </summary>
	/// <param name="data">ステージテキストのデータクラス(tagではない)</param>
	/// <param name="obj_name">オブジェクト名</param>
	/// <param name="texttag">テキストのタグ</param>
	/// <param name="sendtime">テキスト送りのスピード（数が大きいとスローで再生）</param>
	/// <param name="isend_uicoll">テキスト送り終了後にみんなの当たり判定を有効にするかどうか</param>
	/// <param name="startmetod">テキストが送られる前の処理</param>
	/// <param name="endmetod">テキストが送られた後の処理</param>
	protected Coroutine AddToStartStageTextSend(List<TextData.Data.Content.Line> data, string obj_name, string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, Func<IEnumerator> startmetod = null, Func<IEnumerator> endmetod = null)
	{
		//起動しているメソッドを全て止める
		this.AllStopSendMethod();

		if (!string.IsNullOrEmpty(obj_name))
		{
			//オブジェクトに紐付いてるテキストタグを登録
			string tag = string.Format("Up{0}", obj_name);

			if (!this.uptext.ContainsKey(tag))
			{
				this.uptext.Add(tag, texttag);
			}
			else
			{
				this.uptext[tag] = texttag;
			}
		}

		//指定メソッドを追加して起動する
		this.AddTextSend(texttag, this.GetStageTextSend(data, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod));
		return this.StartCoroutine(this.textsend[texttag]);
	}

	/// <summary>
	/// 監督が指定する台詞を出したい時に使うやつ(共通タグ)
	/// </summary>
	/// <param name="texttag">テキストのタグ</param>
	/// <param name="sendtime">テキスト送りのスピード（数が大きいとスローで再生）</param>
	/// <param name="isEnd_uicoll">テキスト送り終了後にみんなの当たり判定を有効にするかどうか</param>
	/// <param name="startmetod">テキストが送られる前の処理</param>
	/// <param name="endmetod">テキストが送られた後の処理</param>
	protected Coroutine AddToStartCommonTextSend(string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, Func<IEnumerator> startmetod = null, Func<IEnumerator> endmetod = null)
	{
		//起動しているメソッドを全て止める
		this.AllStopSendMethod();

		//指定メソッドを追加して起動する
		this.AddTextSend(texttag, this.GetCommonTextSend(texttag, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod));
		return this.StartCoroutine(this.textsend[texttag]);
	}

	/// <summary>
	/// 監督が指定する台詞を出したい時に使うやつ(共通タグ)
	/// </summary>
	/// <param name="data">共通テキストのデータクラス(tagではない)</param>
	/// <param name="sendtime">テキスト送りのスピード（数が大きいとスローで再生）</param>
	/// <param name="isEnd_uicoll">テキスト送り終了後にみんなの当たり判定を有効にするかどうか</param>
	/// <param name="startmetod">テキストが送られる前の処理</param>
	/// <param name="endmetod">テキストが送られた後の処理</param>
	protected Coroutine AddToStartCommonTextSend(List<TextData.Data.Content.Line> data, string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, Func<IEnumerator> startmetod = null, Func<IEnumerator> endmetod = null)
	{
		//起動しているメソッドを全て止める
		this.AllStopSendMethod();

		//指定メソッドを追加して起動する
		this.AddTextSend(texttag, this.GetCommonTextSend(data, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod));
		return this.StartCoroutine(this.textsend[texttag]);
	}

	/// <summary>
	/// アップ画面にセットするテキスト送り
	/// </summary>
	/// <param name="obj_name">オブジェクト名</param>
	/// <param name="texttag">テキストのタグ</param>
	/// <param name="sendtime">テキスト送りのスピード（数が大きいとスローで再生）</param>
	/// <param name="isend_uicoll">テキスト送り終了後にみんなの当たり判定を有効にするかどうか</param>
	/// <param name="startmetod">テキストが送られる前の処理</param>
	/// <param name="endmetod">テキストが送られた後の処理</param>
	protected Coroutine AddToStartCommonTextSend(string obj_name, string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, Func<IEnumerator> startmetod = null, Func<IEnumerator> endmetod = null)
	{
		//起動しているメソッドを全て止める
		this.AllStopSendMethod();

		if (!string.IsNullOrEmpty(obj_name))
		{
			//オブジェクトに紐付いてるテキストタグを登録
			string tag = string.Format("Up{0}", obj_name);

			if (!this.uptext.ContainsKey(tag))
			{
				// The "_common" suffix tells OnUpScreenClose to replay this text from the common
				// set rather than the stage set.
				this.uptext.Add(tag, string.Format("{0}_common", texttag));
			}
			else
			{
				this.uptext[tag] = string.Format("{0}_common", texttag);
			}
		}

		//指定メソッドを追加して起動する
		this.AddTextSend(texttag, this.GetCommonTextSend(texttag, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod));
		return this.StartCoroutine(this.textsend[texttag]);
	}

	/// <summary>
	/// アップ画面にセットするテキスト送り
	/// </summary>
	/// <param name="data">ステージテキストのデータクラス(tagではない)</param>
	/// <param name="obj_name">オブジェクト名</param>
	/// <param name="texttag">テキストのタグ</param>
	/// <param name="sendtime">テキスト送りのスピード（数が大きいとスローで再生）</param>
	/// <param name="isend_uicoll">テキスト送り終了後にみんなの当たり判定を有効にするかどうか</param>
	/// <param name="startmetod">テキストが送られる前の処理</param>
	/// <param name="endmetod">テキストが送られた後の処理</param>
	protected Coroutine AddToStartCommonTextSend(List<TextData.Data.Content.Line> data, string obj_name, string texttag, float sendtime = 0.02f, bool isend_uicoll = false, bool is_closebutton = true, Func<IEnumerator> startmetod = null, Func<IEnumerator> endmetod = null)
	{
		//起動しているメソッドを全て止める
		this.AllStopSendMethod();

		if (!string.IsNullOrEmpty(obj_name))
		{
			//オブジェクトに紐付いてるテキストタグを登録
			string tag = string.Format("Up{0}", obj_name);

			if (!this.uptext.ContainsKey(tag))
			{
				this.uptext.Add(tag, string.Format("{0}_common", texttag));
			}
			else
			{
				this.uptext[tag] = string.Format("{0}_common", texttag);
			}
		}

		//指定メソッドを追加して起動する
		this.AddTextSend(texttag, this.GetCommonTextSend(data, sendtime, isend_uicoll, is_closebutton, startmetod, endmetod));
		return this.StartCoroutine(this.textsend[texttag]);
	}

	/// <summary>
	/// テキスト送りを指定したメソッドを起動する
	/// </summary>
	/// <param name="texttag">テキストタグ</param>
	protected void StartSendMethod(string texttag)
	{
		//起動しているメソッドを全て止める
		this.AllStopSendMethod();

		//指定したメソッドを起動する
		if (this.textsend.ContainsKey(texttag)) this.StartCoroutine(this.textsend[texttag]);
	}

	/// <summary>
	/// 指定したメソッドを停止させる
	/// </summary>
	/// <param name="texttag">テキストのタグ</param>
	protected void StopSendMethod(string texttag)
	{
		if (this.textsend.ContainsKey(texttag)) this.StopCoroutine(this.textsend[texttag]);
	}

	/// <summary>
	/// 起動しているメソッドを全て停止する
	/// </summary>
	protected void AllStopSendMethod()
	{
		// ToList takes a snapshot of the entries before stopping each one. Finished entries stay
		// in the dictionary, and stopping them has no effect.
		this.textsend.ToList().ForEach(method =>
		{
			this.StopCoroutine(method.Value);
		});
	}

	/*
	 * ここからステージ機能で使う可能性のある処理
	 */

	/// <summary>
	/// ステージが移動されたときに行われる処理
	/// </summary>
	public virtual void OnStageMoveed()
	{
		//旧居の部屋での Window のポジション固定
		if (GetStageGroup.Location.Contains("おかあちゃんの部屋")) this.window.RePosition();
	}

	/// <summary>
	/// ステージを左に移動する
	/// </summary>
	/// <returns>ステージ処理</returns>
	public virtual bool OnLeftMove() { return false; }

	/// <summary>
	/// ステージを右に移動する
	/// </summary>
	/// <returns>ステージ処理</returns>
	public virtual bool OnRightMove() { return false; }

	/// <summary>
	/// ステージを移動する処理
	/// </summary>
	/// <param name="locationname">場所の名前</param>
	/// <param name="stagetag">ステージのタグ</param>
	private void MoveStage(string locationname, string stagetag, Action action = null, Action endaction = null)
	{
		//移動先と移動するステージ番号を渡す
		this.GetStageGroup.SetLocation(locationname);
		// The location must be set before the stage is activated, because the stage tag is
		// activated within that location.
		this.GetStageGroup.ActiveStage(stagetag);

		//ステージ移動先でサブ背景を変更する
		this.GetUI.GetToolBar.Init();

		//詳細情報が出てる場合移動できない為移動可能状態にする
		this.GetStageGroup.IsObjColl = true;

		//ステージ移動
		this.StartCoroutine(this.IMoveStage(1.5f, action, endaction));
	}

	/// <summary>
	/// ステージ移動処理
	/// </summary>
	/// <param name="wait">前後のウェイトの時間</param>
	/// <returns>ステージ処理</returns>
	private IEnumerator IMoveStage(float wait, Action action, Action endaction)
	{
		// TransFade runs the action while the screen is covered. Collision then stays locked if
		// endaction is given; otherwise it is unlocked here.
		yield return this.StartCoroutine(this.GetFade.TransFade(wait, action));

		if (endaction != null)
		{
			endaction();
		}
		else
		{
			//詳細情報が出てる場合移動できない為移動可能状態にする
			this.GetStageGroup.IsObjColl = false;
		}
	}

	/*
	 * ここから各ステージの処理
	 * 実行するメソッド名は統一して、中身だけ編集する
	 */

	/// <summary>
	/// キャッシュを作る
	/// </summary>
	protected void Cache()
	{
		Transform tCache = this.transform;
	}

	/// <summary>
	/// アイテムをクリックした時に行われる処理
	/// </summary>
	/// <param name="itembox">アイテムボックス</param>
	public virtual void OnItem(ItemBox itembox)
	{
		//アイテムの枠を見えるようにして記録
		Session.SetBoolean(itembox.ItemName, itembox.IsActiveFrame);
	}

	/// <summary>
	/// アイテムをアップした時に行われる処理
	/// </summary>
	/// <param name="itembox">アイテムボックス</param>
	public virtual void ItemUpScreen(ItemBox itembox) { }

	/// <summary>
	/// アップ画面が閉じた時に行われる処理
	/// </summary>
	/// <param name="upscreen_name">アップ画面のオブジェクト名</param>
	public virtual void OnUpScreenClose(string upscreen_name)
	{
		// Keys in uptext are "Up" plus the object name, so upscreen_name must carry that prefix to
		// match. When the close-up is closed, the text tied to it is played again.
		if (uptext.ContainsKey(upscreen_name))
		{
			// A "_common" suffix marks a common text tag. It is stripped before the replay, so a
			// tag whose own name contains "_common" would be routed wrongly.
			bool is_common = uptext[upscreen_name].Contains("_common");

			if (is_common)
			{
				AddToStartCommonTextSend(uptext[upscreen_name].Replace("_common", string.Empty));
			}
			else
			{
				AddToStartStageTextSend(uptext[upscreen_name]);
			}
		}
	}

	/// <summary>
	/// チュートリアル終了時
	/// </summary>
	public virtual void TutorialFinish() { }

	/// <summary>
	/// 背景をタップした時に行われる処理
	/// </summary>
	public virtual void OnBackGround()
	{
		input.TapEffect();
	}

	/// <summary>
	/// オブジェクトの表示状態をアクティブ状態を逆にして切り替える
	/// </summary>
	/// <param name="defaultobj">起動状態のデフォルトのオブジェクト</param>
	/// <param name="newobj">起動状態を逆にして切り替えるオブジェクト</param>
	protected void ActiveChange(GameObject defaultobj, GameObject newobj)
	{
		if (defaultobj.activeSelf)
		{
			defaultobj.SetActive(false);
			newobj.SetActive(true);
		}
		else if (newobj.activeSelf)
		{
			defaultobj.SetActive(true);
			newobj.SetActive(false);
		}
	}

	/// <summary>
	/// スプライトの表示状態を逆にして切り替える
	/// </summary>
	/// <param name="sprite">スプライト</param>
	protected void RenderChange(SpriteRenderer sprite)
	{
		sprite.enabled = !sprite.enabled;
	}

	/// <summary>
	/// 所沢商店街をタップした時に行われる処理
	/// </summary>
	public virtual void OnShop()
	{
		//タップ音
		AudioController.Play("タップ");

		//商店街に移動する
		GetStageGroup.SetLocation("商店街");
		GetStageGroup.ActiveStage("商店街通り");

		//サブ背景を変更する
		this.GetUI.GetToolBar.Init();

		//ツールバーの商店街のアイコンを呼び出す
		this.GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);
	}

	/// <summary>
	/// 自宅をタップした時に行われる処理
	/// </summary>
	public virtual void OnHome()
	{
		//タップ音
		AudioController.Play("タップ");

		//自宅に移動する
		GetStageGroup.SetLocation("自宅");
		GetStageGroup.ActiveStage("玄関");

		//サブ背景を変更する
		this.GetUI.GetToolBar.Init();
	}

	/// <summary>
	/// こもかりちゃんお助けショップ（福引会場）をタップした時に行われる処理
	/// </summary>
	public virtual void OnLotteryShop()
	{
		//タップ音
		AudioController.Play("タップ");

		//福引会場に移動する
		GetStageGroup.SetLocation("福引");
		GetStageGroup.ActiveStage("福引屋さん");

		//サブ背景を変更する
		this.GetUI.GetToolBar.Init();

		//ツールバーの商店街のアイコンを呼び出す
		this.GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
	}

	/// <summary>
	/// 居間の押入れをアップする
	/// </summary>
	public virtual void UpArmoire()
	{
		//テキスト送り
		this.AddToStartCommonTextSend("Armoire", "居間の押入れアップ");

		//アップ画面を表示
		this.GetUpScreen.OnUpScreenName("Armoire");
	}

	/// <summary>
	/// 居間のテレビをタップした時に行われる処理
	/// </summary>
	public virtual void OnTextTV()
	{
		//スポット音
		AudioController.Play("アップ");

		//テキスト送り
		this.AddToStartCommonTextSend("居間のテレビタップ");
	}

	/// <summary>
	/// テレビの下の置物棚をクリックした時に行われる処理
	/// </summary>
	/// <param name="sprite">テレビの下の置物棚のスプライト</param>
	public virtual void OnTVDownShelf(SpriteRenderer sprite)
	{
		//扉の開閉音
		AudioController.Play("扉の開閉");

		//表示を逆に
		RenderChange(sprite);
	}

	/// <summary>
	/// 居間のテーブルが背になったので再生能力が失われた
	/// </summary>
	/// <param name="obj">居間のテーブルのトランスフォーム</param>
	public virtual void OnLivingRoomTable(Transform obj)
	{
		input.TapEffect();
	}

	/// <summary>
	/// 居間の座布団が背になったので再生能力が失われた
	/// </summary>
	/// <param name="obj">居間の座布団のトランスフォーム</param>
	public virtual void OnLivingRoomZabuton(Transform obj)
	{
		input.TapEffect();
	}

	/// <summary>
	/// 台所にある棚をクリックした時に行われる処理
	/// </summary>
	/// <param name="sprite">棚のスプライト</param>
	public virtual void OnKitchenShelf(SpriteRenderer sprite)
	{
		//扉の開閉音
		AudioController.Play("扉の開閉");

		//表示を逆に
		RenderChange(sprite);
	}

	/// <summary>
	/// 台所の水道をタップした時に行われる処理
	/// </summary>
	public virtual void OnKitchenFaucet()
	{
		//スポット音
		AudioController.Play("アップ");

		//テキスト送り
		this.AddToStartCommonTextSend("台所の水道タップ");
	}

	/// <summary>
	/// 玄関のドアをクリックしたときに行われる処理
	/// </summary>
	public virtual void OnEntrancewayDoor()
	{
		//薬ようのかぎミッション終了後なら商店街へ出れる
		if ((SceneManager.NowSceneID + 1) > 5)
		{
			this.OnShop();
		}
		else //まだかぎをかけたままテキスト送り
		{
			//スポット音
			AudioController.Play("アップ");

			//テキスト送り
			this.AddToStartCommonTextSend("玄関タップ");
		}
	}

	/// <summary>
	/// おかあちゃん（眠っている時）をクリックした時に行われるテキスト
	/// </summary>
	public virtual void OnTextOkatyan()
	{
		//タップしていない時だけテキスト送り
		if (!Session.GetBoolean("おかあちゃんタップ", false))
		{
			//本人の声
			AudioController.Play("タイトルのぼくをタップ");

			//記録
			Session.SetBoolean("おかあちゃんタップ", true);

			//テキスト送り
			this.AddToStartCommonTextSend("おかあちゃんタップ＊ステージ開始タップ１回のみ");
		}
	}

	/// <summary>
	/// 旧居の部屋のカーテンをクリックした時に行われる
	/// </summary>
	/// <param name="defaultobj">出ている旧居の部屋のカーテン</param>
	/// <param name="newobj">収納された旧居の部屋のカーテン</param>
	/// <param name="roomlight">電気のスポットライト</param>
	public virtual void OnOkatyanCurtain(GameObject defaultobj, GameObject newobj, GameObject roomlight)
	{
		//カーテン音
		AudioController.Play("カーテン");

		//カーテンの表示切替
		ActiveChange(defaultobj, newobj);

		//部屋の明るさを変更
		if (defaultobj.activeSelf)
		{
			roomlight.SetActive(true);
		}
		else
		{
			roomlight.SetActive(false);
		}
	}

	/// <summary>
	/// 旧居の部屋の窓をクリックした時に行われる
	/// </summary>
	/// <param name="obj">旧居の部屋の窓のTweenPosition</param>
	public virtual void OnOkatyanWindow(TweenPosition obj)
	{
		this.window.OpenToClose();
	}

	/// <summary>
	/// Windowが開いた時に行われる
	/// </summary>
	protected virtual void OkatyanWindowFinish(){}

	/// <summary>
	/// 僕の部屋の絨毯をクリックした時に行われる
	/// </summary>
	/// <param name="defaultobj">出ている僕の部屋の絨毯</param>
	/// <param name="newobj">収納された僕の部屋の絨毯</param>
	public virtual void OnBokuRoomCarpet(GameObject defaultobj, GameObject newobj)
	{
		//絨毯の表示切替
		ActiveChange(defaultobj, newobj);
	}

	/// <summary>
	/// 商店街通りのポストをクリックした時に行われる
	/// </summary>
	public virtual void UpPost()
	{
		//テキスト送り
		this.AddToStartCommonTextSend("Post", "商店街のポストアップ");

		//アップ画面を表示
		this.GetUpScreen.OnUpScreenName("Post");
	}

	/// <summary>
	/// 商店街通りのシャッターをクリックした時にに行われる
	/// </summary>
	public virtual void UpKerotan()
	{
		//テキスト送り
		this.AddToStartCommonTextSend("Kerotan", "商店街のケロちゃんアップ");

		//アップ画面を表示
		this.GetUpScreen.OnUpScreenName("Kerotan");
	}

	/// <summary>
	/// 脱出アイコンを表示する
	/// </summary>
	public virtual void OnUpEscapeIcon()
	{
		//広告が無い場合は表示しない
		if (!AdManager.IsAd) return;
		 
		// The web view is shown only when ads are enabled, because of the early return above.
		CommonWebView.Show();

		//アップ画面を表示
		this.GetUpScreen.OnUpScreenName("EscapeIcon");

		//テキスト送り
		this.AddToStartCommonTextSend("EscapeIcon", "商店街の脱出アイコン");
	}

	/// <summary>
	/// 脱出アイコンのアップ画面を閉じる
	/// </summary>
	public virtual void EscapeIconClose()
	{
		//脱出アイコンのアップを閉じる
		this.GetUpScreen.AllUpScreenClose();

		//テキストウィンドウを閉じる
		this.GetTextWindow.TextWindowClose(false);
	}

	/// <summary>
	/// ステージに登場する店主にタップした時に行われる処理
	/// </summary>
	/// <param name="commontag">共通テキストのタグ名</param>
	/// <param name="maxtext">共通テキストのパターンの数</param>
	private void CommonShopText(string commontag, int maxtext)
	{
		//本人の声
		AudioController.Play("タイトルのぼくをタップ");

		//0からプラス方向は端数還元なのでパターン数 + 1 して調整
		int pattern_no = UnityEngine.Random.Range(1, maxtext + 1);
		// pattern_no runs from 1 to maxtext inclusive, because Random.Range(int, int) excludes its upper
		// bound. With maxtext 2, the suffix is "01" or "02", formatted as two digits.
		string get_tag = PublicMethod.StringBuild(commontag, pattern_no.ToString("d2"));

		//テキスト送り
		this.AddToStartCommonTextSend(get_tag);
	}

	/// <summary>
	/// 魚屋さんをタップした時に行われる
	/// </summary>
	public virtual void OnTextSakanaya()
	{
		this.CommonShopText("魚屋さんタップ共通", 2);
	}

	/// <summary>
	/// 看板のマグロをアップした時に行われる
	/// </summary>
	public virtual void UpMaguro()
	{
		//テキスト送り
		this.AddToStartCommonTextSend("Maguro", "魚屋さんのマグロアップ");

		//アップ画面を表示
		this.GetUpScreen.OnUpScreenName("Maguro");
	}

	/// <summary>
	/// 魚屋さんの中で背表紙になったサンマをクリックした時に行われる処理
	/// </summary>
	/// <param name="obj">サンマのトランスフォーム</param>
	public virtual void OnFishShopSanma(Transform obj)
	{
		input.TapEffect();
	}

	/// <summary>
	/// 魚屋さんの中で背表紙になったヒラメをクリックした時に行われる処理
	/// </summary>
	/// <param name="obj">ヒラメのトランスフォーム</param>
	public virtual void OnFishShopHiraki(Transform obj)
	{
		input.TapEffect();
	}

	/// <summary>
	/// 魚屋さんの中で背表紙になったイカをクリックした時に行われる処理
	/// </summary>
	/// <param name="obj">イカのトランスフォーム</param>
	public virtual void OnFishShopIka(Transform obj)
	{
		input.TapEffect();
	}

	/// <summary>
	/// 魚屋さんの中で背表紙になったタコをクリックした時に行われる処理
	/// </summary>
	/// <param name="obj">タコのトランスフォーム</param>
	public virtual void OnFishShopTako(Transform obj)
	{
		input.TapEffect();
	}

	/// <summary>
	/// 八百屋さんをタップした時に行われる
	/// </summary>
	public virtual void OnTextYaoya()
	{
		this.CommonShopText("八百屋さんタップ共通", 2);
	}

	/// <summary>
	/// 初薬屋さんをタップした時に行われる
	/// </summary>
	public virtual void OnTextKusuriya()
	{
		this.CommonShopText("薬屋さんタップ共通", 2);
	}

	/// <summary>
	/// 薬屋さんの中で勧誘を受けた時に貰うおみくじ（引き出し）をクリックした時に行われる処理
	/// </summary>
	/// <param name="sprite">引き出しのスプライト</param>
	public virtual void OnKusuriyaBox(SpriteRenderer sprite)
	{
		//扉の開閉音
		AudioController.Play("扉の開閉");

		//表示を逆に
		RenderChange(sprite);
	}

	/// <summary>
	/// 福引会場のおじさんをタップした時に行われる
	/// </summary>
	public virtual void OnTextFukubikiya()
	{
		//本人の声
		AudioController.Play("タイトルのぼくをタップ");

		//抽選券があるかどうか
		string iscouldticket = (this.TicketCount >= 1) ? "抽選券アリ" : "抽選券ナシ";

		//テキスト送り
		string texttag = PublicMethod.StringBuild("福引会場のおじさんタップ", iscouldticket);
		// The tag is chosen by whether at least one ticket is held, so both the "有り" and "無し"
		// variants of the text must exist.
		this.AddToStartCommonTextSend(texttag);
	}

	/// <summary>
	/// 福引の商品の看板をタップした時に行われる
	/// </summary>
	public virtual void OnLotteryPoster()
	{
		//テキスト送り
		this.AddToStartCommonTextSend("LotteryPoster", "福引商品のポスターのアップ");

		//アップ画面を表示
		this.GetUpScreen.OnUpScreenName("LotteryPoster");
	}

	/// <summary>
	/// 福引機の台座をタップした時に行われる
	/// </summary>
	public virtual void OnLotteryMachine()
	{
		//抽選することができるか
		bool can_ticket = this.TicketCount >= 1;

		//はずれが出るか「抽選券
		string outputresult = (this.TicketCount >= 1) ? "抽選券アリ" : "抽選券ナシ";

		//テキスト送り
		string texttag = PublicMethod.StringBuild("ガラガラのアップ", outputresult);

		//抽選できるようにする
		this.lottery_start.SetActive(can_ticket);

		//テキスト送り
		this.AddToStartCommonTextSend("LotteryMachine", texttag);

		//アップ画面を表示
		this.GetUpScreen.OnUpScreenName("LotteryMachine");
	}

	/// <summary>
	/// 抽選券を使って当てる処理
	/// </summary>
	public virtual void OnLotteryStart()
	{
		//タップ音
		AudioController.Play("タップ");

		//抽選するためのボタンを非表示にする
		this.lottery_start.SetActive(false);

		//処理
		this.StartCoroutine(this.ILotteryStart());
	}

	/// <summary>
	/// 実際に抽選券を使って当てる処理
	/// </summary>
	/// <returns></returns>
	private IEnumerator ILotteryStart()
	{
		//おもちゃに引いたものに応じたタグが記録されている
		string goodsnames = this.r_ticket.Choose();
		// goods_id indexes the five-entry goods_name array below, so it must fall in 0 to 4. Any
		// other value throws when the collection tag is built, after the ticket has already been
		// spent.
		int goods_id = 0;
		// The ticket string is split on '=' into exactly three fields: goods index, ball sprite
		// name, close-up object name. Fewer than three fields throws IndexOutOfRange on the
		// indexing below. A non-numeric first field leaves goods_id at 0, which maps to the first
		// entry of goods_name.
		int.TryParse(goodsnames.Split('=')[0], out goods_id);
		string ballname = goodsnames.Split('=')[1];
		string upobj_name = goodsnames.Split('=')[2];

		//ドキドキ引いてる最中テキスト送り
		List<TextData.Data.Content.Line> data = this.GetCommonText.GetText(0, "ドキドキ");
		// This mutates the shared line list returned by GetText, so the IsLine flag stays on that
		// entry for later reads of the same tag.
		data[0].IsLine = true; //最初の行だけ改行する
		// isend_uicoll is true and the close button is off, so the player cannot dismiss the
		// suspense text. Yielding on the Coroutine holds the draw until the text finishes.
		yield return this.AddToStartCommonTextSend(data, "ドキドキ", isend_uicoll: true, is_closebutton: false);

		//当たり判定移動系を制御する
		this.GetStageGroup.IsObjColl = true;
		this.GetItem.IsItemColl(false);

		//フェードを挟んで抽選券を出現させる
		yield return this.StartCoroutine(this.GetFade.TransFade(2, () =>
		{
			// The sprite is set and shown inside the fade callback, so the ball only appears while
			// the screen is covered.
			this.lottery_ball.spriteName = ballname;
			this.lottery_ball.SetActive(true);
		}, Color.black, 0.5f));

		//抽選実行したから抽選券を減らす
		this.TicketCount -= 1;

		//抽選券があるかどうかを記録
		bool ticket = this.TicketCount >= 1;

		//抽選券を出して1秒後にフェードアウトする
		yield return new WaitForSeconds(1);

		//抽選券を消して別のアップ画面を表示させる
		this.GetUpScreen.SelectUpScreenClose(string.Empty);
		// The previous close-up is closed before the prize close-up opens, so only one close-up is
		// shown at a time.
		this.GetUpScreen.OnUpScreenName(upobj_name);

		//当たり判定移動系を制御する
		this.GetStageGroup.IsObjColl = true;
		// Collision is locked again because closing and opening the close-up above may have
		// re-enabled stage taps. It stays locked until the prize text ends.
		this.GetItem.IsItemColl(false);

		//おもちゃを出現した時のテキストを表示する
		string texttage = PublicMethod.StringBuild(ballname, "が出る");
		// The prize text tag is the ball sprite name plus a fixed suffix, so every ball name needs
		// a matching common text entry.
		yield return this.AddToStartCommonTextSend(texttage, isend_uicoll: true);

		//当たり判定移動系を制御する
		this.GetStageGroup.IsObjColl = false;
		this.GetItem.IsItemColl(true);

		//抽選券を閉じる
		this.lottery_ball.SetActive(false);

		//抽選から貰った物の名前
		string[] goods_name =
		{
			"まぐろ",
			"ヨクルト",
			"おにく",
			"たまご",
			"ティッシュ"
		};

		//抽選券で手に入れたものを記録
		string collection_tag = PublicMethod.StringBuild("コレクション_", goods_name[goods_id]);

		//まだ手に入れていない商品かどうかの判定
		bool alljudge = PlayerPrefs.GetInt(collection_tag, 0) != 1;

		//抽選したら最後にアイテムをコレクションに追加（手に入れたことがあるアイテム以外）
		if (alljudge)
		{
			//コレクションに追加があったことを記録
			PlayerPrefs.SetInt("コレクション追加", 1);

			//通知を付けて音もなる
			this.GetUI.GetMenu.IsNotification = true;
			// This branch runs only the first time each goods name is won. Its collection key is
			// set to 1, and that key is what the check above reads.
			AudioController.Play("福引コレクション追加");

			//今回の処理で手に入れたものを記憶
			PlayerPrefs.SetInt(collection_tag, 1);

			//追加した商品があったので、表示を行うコレクションの表示系フラグを真にする
			this.GetUI.GetToolBar.IsAddCollection = true;
		}
	}

	/// <summary>
	/// 福引機の横に落ちているチラシをクリックした時に行われる
	/// </summary>
	/// <param name="upobj_name">チラシのアップ画面のオブジェクト名</param>
	public virtual void OnFlyer(string upobj_name)
	{
		//どんなチラシか判別
		bool islottery = upobj_name.Contains("Lottery");
		// Any object name containing "Lottery" counts as a lottery flyer and adds one ticket.
		// Every other flyer gets the ad text.
		string texttag = (islottery) ? "福引" : "広告";

		//拾ったチラシがどちらか判定してテキスト送りのタグを設定する
		string get_tag = PublicMethod.StringBuild("落ちてるチラシ", texttag);

		//初めてチラシを拾った時に行う処理
		if (!this.r_ticket.FirstTicket)
		{
			// The first-ticket flag is set on the first flyer of either kind, not only on lottery
			// flyers.
			this.r_ticket.FirstTicket = true;

			//初めての抽選券を記録
			PlayerPrefs.SetInt("初抽選券", 1);
		}

		//抽選券が付いてるのは抽選券を手に入れる
		if (islottery) this.TicketCount += 1;

		//テキスト送り
		this.AddToStartCommonTextSend(upobj_name.Replace("Up", string.Empty), get_tag, isend_uicoll: true);

		//ステージスプライト、テキストを変更してアップ画面を実行
		this.GetUpScreen.OnUpScreenName(upobj_name);
	}

	/// <summary>
	/// アップ画面の広告チラシをタップした時に行われる処理
	/// </summary>
	public virtual void OnAdPaper()
	{
		AudioController.Play("タップ");
	}

	/// <summary>
	/// 広告のチラシアップ画面のボタン押されたときに行われる処理
	/// </summary>
	public virtual void OnAdPaperButton(bool isad)
	{
		AudioController.Play("タップ");

		// The text window and close-up are closed before the ad shows, whether or not the ad is
		// requested.
		this.GetTextWindow.OnTextWindowClose();
		this.GetUpScreen.OnUpScreenClose();

		if (isad)
		{
			//広告を出力
			if (Singleton<AdManager>.Instance != null) Singleton<AdManager>.Instance.RectangleShow("福引レクタングル");

			//ツールバーを非アクティブにする
			this.GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.All);
		}
	}

	/// <summary>
	/// 福引ボタンの表示状態を切り替える
	/// </summary>
	/// <param name="isactive">ボタンの表示状態</param>
	public void AdPosterButtonActive(bool isactive)
	{
		this.r_ticket.IsButtonActive = isactive;
	}

	/// <summary>
	/// 広告チラシのアップ画面を閉じる処理
	/// </summary>
	public virtual void OnAdPaperClose()
	{
		AudioController.Play("タップ");

		//ツールバーを戻してタップ可能状態にする
		this.GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.All);

		//広告を終了
		if (Singleton<AdManager>.Instance != null) Singleton<AdManager>.Instance.RectangleHide("福引レクタングル");
	}
}
