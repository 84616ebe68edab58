/*
 * Runs a watering-can stage. Init looks up the up-screen and stage objects by name into fields,
 * and IFade hides the bottom toolbar, waits for the base fade, shows ads when an AdManager
 * instance exists and starts the opening text. Progress is kept in Session flags: a correct answer
 * in the box input sets the unlock flag and opens the box, and taking the can hides its object and
 * grants the item. The kitchen faucet then sets the water flag, and watering the flower with both
 * swaps the flower objects and runs IStageClear. Separately, the drag handlers and Update spin the
 * globe and let it coast to a stop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ゲームマネージャー。
/// 水が足りない問題(地球儀)
/// </summary>
public class GameManager05 : BaseGameManager {

    /// <summary>地球儀。</summary>
    Transform globe;
    /// <summary>デコアンサー。</summary>
    DecoAnswer deco;
    /// <summary>UIインプット。</summary>
    UIInput ui_input;

    /// <summary>水槽。</summary>
    GameObject inwater;
    /// <summary>じょうろアイテム。</summary>
    GameObject watering_can;

    /// <summary>花(ギミックアップ)。</summary>
    List<GameObject> flowers    = new List<GameObject>();

    /// <summary>水やり箱(ギミックアップ)。</summary>
    List<GameObject> boxs       = new List<GameObject>();

    /// <summary>ステージの切り替え対象の花。</summary>
    List<GameObject> stage_flowers = new List<GameObject>();

    //---------------------------------------

    /// <summary>地球儀タップ中。</summary>
    bool                isglobetap;

    /// <summary>地球儀リリース。</summary>
    bool                isglobe_release;

    /// <summary>タップポイント。</summary>
    Vector3             tappoint;

    /// <summary>地球儀Y角。</summary>
    float               globe_yangle;


    /// <summary>
    /// キャッシュ。
    /// </summary>
    [ContextMenu("Cache")]
    new void Cache() {

        base.Cache();
    }

    /// <summary>
    /// 初期化。
    /// </summary>
    /// <returns>IEnumerator</returns>
    protected override IEnumerator Init() {

        GetStageGroup.SetLocation("自宅");              // ステージマップ親を設定。
        GetStageGroup.ActiveStage("居間");
        window.Init(TweenWindow.State.Close);			// Window初期化(表示、非表示含む)。

        // ステージ切り替え用の花。
        stage_flowers.Add(StageGroup.GetStageObject("枯れた花"));
        // Index 0 is the withered flower and index 1 the bloomed one. OnUpFlower passes them to
        // ActiveChange in that order, so the Add order matters.
        stage_flowers.Add(StageGroup.GetStageObject("咲いた花"));

        // 水やり箱。
        boxs.Add(UpScreenGroup.GetUpObject("WateringBoxClose"));
        // Index 0 is the closed box and index 1 the open one, in the order IBoxOpen hands them to
        // ActiveChange.
        boxs.Add(UpScreenGroup.GetUpObject("WateringBoxOpen"));

        // 地球儀。
        globe = UpScreenGroup.GetUpObject("GlobeBody").transform.GetChild(0);
        deco = UpScreenGroup.GetUpObject("DecoAnswer").GetComponent<DecoAnswer>();
        // OnBoxAnswerOK reads this input's value and disables its collider after a correct answer.
        ui_input = UpScreenGroup.GetUpObject("WateringBoxInput").GetComponent<UIInput>();

        // 花。
        flowers.Add(UpScreenGroup.GetUpObject("FlowerOld"));
        flowers.Add(UpScreenGroup.GetUpObject("FlowerNew"));

        // アイテム。
        inwater = UpScreenGroup.GetUpObject("InWater");
        // The can object's active state also marks whether the can is still in the box.
        // OnWateringBox and OnKitchenFaucet branch on activeSelf, and OnWateringCan deactivates
        // it.
        watering_can = UpScreenGroup.GetUpObject("ItemWateringCan");

        yield return null;
    }

    /// <summary>
    /// フェード。
    /// </summary>
    /// <returns>IEnumerator</returns>
    protected override IEnumerator IFade() {

        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);	// ツールバーを非アクティブ化。
        GetStageGroup.IsObjColl = true;

        yield return StartCoroutine(base.IFade());                 // 明転。

        // Ads are optional, so the stage still starts when there is no AdManager instance.
        if (AdManager.Instance != null) {
            AdManager.Instance.BannerShow("上段バナー");
            AdManager.Instance.BannerShow("下段バナー");
        }

        if (AdManager.Instance != null) {
            AdManager.Instance.IconShow();
        }

        // The opening text is started without waiting on it, so IFade ends as soon as the text is
        // launched.
        StartCoroutine(IEventStrat());
    }

    /// <summary>
    /// ステージ開始。
    /// </summary>
    /// <returns>IEnumerator</returns>
    IEnumerator IEventStrat() {

        // ステージ開始イベント再生後。
        yield return AddToStartStageTextSend("ステージ開始イベント", 0.02f,
            true, true);
    }

    /// <summary>
    /// ステージクリア。
    /// </summary>
    /// <returns>IEnumerator</returns>
    IEnumerator IStageClear() {

        // 花が咲くまで。
        yield return new WaitForSeconds(0.1f);

        AudioController.Play("アップ");

        // ステージクリアイベント番号終了後。
        yield return AddToStartStageTextSend("ステージクリア", 0.02f,
            true, true);

        // The up screen is closed only after the clear text has finished, and then the stage-clear
        // sequence takes over.
        GetUpScreen.OnUpScreenClose();  // アップ画面を閉じる。
        GetStageClear.EventStart();		// ステージクリア(ステージ切り替えへ)。
    }

    /// <summary>
    /// UpScreen設定。
    /// </summary>
    /// <param name="itembox">アイテムボックス。</param>
    public override void ItemUpScreen(ItemBox itembox) {

        base.ItemUpScreen(itembox);

        // Any item whose name contains the can's name gets extra text, chosen by the water flag
        // that OnKitchenFaucet sets.
        if (itembox.ItemName.Contains("じょうろ")) {

            // じょうろアップ(水入った後)。
            if (Session.GetBoolean("水が入った", false)) {

                AddToStartStageTextSend("WateringCan", "水を入れた", 0.02f,
                false);

            // じょうろアップ(水入る前)。
            } else {

                AddToStartStageTextSend("WateringCan", "ジョウロアップ", 0.02f,
                    false);
            }
        }
    }

    /// <summary>
    /// 地球儀アップ。
    /// </summary>
    public void OnGlobe() {

        AddToStartStageTextSend("Globe", "地球儀アップ", 0.02f, false);
        GetUpScreen.OnUpScreenName("Globe");
    }

    /// <summary>
    /// 更新。
    /// </summary>
    void Update() {

        // Drives the globe's coasting every frame. It does nothing unless a drag has been
        // released.
        GlobeUpDate();
    }

    /// <summary>
    /// 地球儀ドラッグ中。
    /// </summary>
    public void OnDragGlobeBody() {

        // タップ中リリース。
        if (isglobe_release) {

            // A new drag during the coast stops the spin: the angle and both flags are reset
            // before a new start point is taken.
            globe_yangle		= 0;
            isglobetap			= false;
            isglobe_release		= false;
        }

        // タップ開始点を記録。
        if (!isglobetap) {

            // The start point is captured once per drag. Later calls leave tappoint alone, so the
            // offset keeps growing from the same origin.
            isglobetap		= true;
            input.IsUIObject();
            tappoint		= InputEventTrigger.UITapPoint;
        }
    }

    /// <summary>
    /// 地球儀ドラッグ開始。
    /// </summary>
    public void OnDragGlobeBodyStart() {

        // リリース中、リリースしてるならこの先処理しない。
        if (!isglobetap && isglobe_release) {
            // While the globe is coasting after a release, drag moves are ignored.
            return;
        }

        // タップ開始位置と現在位置のズレ分
        // 球体を回転させる。
        Vector3 move = InputEventTrigger.UITapPoint - tappoint;

        // 角度制限。
        globe_yangle = -move.x * 15.0f;
        // The angle is applied per call and is proportional to the total offset from tappoint, not
        // to the last move, so holding the finger off-centre keeps the globe turning. Example:
        // move.x = 0.5 gives -7.5 degrees per call, and move.x = 2 gives -30, which is clamped to
        // -20.
        globe_yangle = Mathf.Clamp(globe_yangle, -20.0f, 20.0f);

        globe.Rotate(Vector3.up, globe_yangle);
    }

    /// <summary>
    /// 地球儀ドラッグ終了。
    /// </summary>
    public void OnDragGlobeBodyEnd() {

        // リリース中、リリースしてるならこの先処理しない。
        if (!isglobetap && isglobe_release) {
            return;
        }

        isglobetap      = false;
        // The last globe_yangle is kept, so GlobeUpDate continues the spin from that speed.
        isglobe_release = true;
    }

    // 地球儀をボタンでなく、ドラッグで操作するように変更。

    /// <summary>
    /// 地球儀更新。
    /// </summary>
    void GlobeUpDate() {

        // isGlobeRelease中。
        if (isglobe_release) {

            // 0 ~ 90判定 90 ~ 180判定で回転。
            // マイナス方向も。.

            // +。
            if (globe_yangle >= 0.0f) {

                // The angle shrinks toward zero by 5 degrees per second while the globe still
                // turns by the current angle each frame. From 20, it stops after about 4 seconds.
                globe_yangle -= Time.deltaTime * 5.0f;

                // Reaching zero clears both flags, so the next drag starts fresh.
                if (globe_yangle <= 0) {
                    globe_yangle    = 0;
                    isglobetap      = false;
                    isglobe_release = false;
                }

            // -。
            } else if (globe_yangle < 0.0f) {

                globe_yangle += Time.deltaTime * 5.0f;

                if (globe_yangle >= 0) {
                    globe_yangle    = 0;
                    isglobetap      = false;
                    isglobe_release = false;
                }
            }

            globe.Rotate(Vector3.up, globe_yangle);
        }
    }

    /// <summary>
    /// 水槽箱アップ。
    /// </summary>
    public void OnWateringBox() {

        // Before unlocking, the keypad text is shown. After unlocking, the text depends on whether
        // the can object is still in the box.
        if (!Session.GetBoolean("解錠", false)) {

            AddToStartCommonTextSend("WateringBox", "テンキーアップ", 0.02f,
                false);
        } else {
            
            // 既に解錠済み。
            if (watering_can.activeSelf) {

                // ジョウロ入っている状態。
                AddToStartCommonTextSend("WateringBox", "テンキー正解", 0.02f,
                    false);

            } else {

                // ジョウロ入っていない状態。
                AddToStartCommonTextSend("WateringBox", "なにもない", 0.02f,
                    false);
            }
        }

        GetUpScreen.OnUpScreenName("WateringBox");
    }

    /// <summary>
    /// 水槽アップ答え合わせ。
    /// </summary>
    public void OnBoxAnswerOK() {

        // Once the box is unlocked, further presses do nothing, so the answer is not checked
        // again.
        if (Session.GetBoolean("解錠", false)) {
            return;
        }

        // 正解、しまうまを同じ判定にする。
        if (ui_input.value == "しまうま" || ui_input.value == "シマウマ") {

            // Turning off the input's collider stops it from receiving taps after the correct
            // answer.
            ui_input.collider2D.enabled = false;

            Session.SetBoolean("解錠", true);
            deco.Play(true);

            // テンキー正解。
            AddToStartCommonTextSend("テンキー正解", 0.02f, false);
            AudioController.Play("正解");

            // The box swap waits inside IBoxOpen so the deco result is seen first.
            StartCoroutine(IBoxOpen());

            // 不正解。
        } else {
            deco.Play(false);
            AudioController.Play("不正解");

            // テンキー不正解。
            AddToStartCommonTextSend("テンキー不正解", 0.02f, false);
        }
    }

    /// <summary>
    /// 水槽アクティブ切り替え。
    /// </summary>
    /// <returns>IEnumerator</returns>
    IEnumerator IBoxOpen() {

        yield return new WaitForSeconds(0.25f);             // デコ演出を見せる。

        ActiveChange(boxs[0], boxs[1]);

        GetUpScreen.OnUpScreenName("WateringBox"); // 上画面を更新。
        // Points the box's up-screen text at the common empty text, which AddTextSend then
        // registers. OnWateringCan does the same after the can is taken.
        uptext["UpWateringBox"] = "なにもない_common";      // なにもない。

        // 普段テキストを追加。
        AddTextSend("なにもない", GetCommonTextSend("なにもない", 0.02f,
            false, true));
    }


    /// <summary>
    /// じょうろアップ。
    /// </summary>
    public void OnWateringCan() {
        
        // Hiding the can object makes OnWateringBox show the empty text and sends OnKitchenFaucet
        // into its branch for a can that has been moved.
        watering_can.SetActive(false);                              // アイテムじょうろを非アクティブ。
        uptext["UpWateringBox"] = "なにもない_common";                // なにもない。

        // 普段テキストを追加。
        AddTextSend("なにもない", GetCommonTextSend("なにもない", 0.02f,
            false, true));

        GetItem.OnItemGetTwoString("アイテム(じょうろ)", "WateringCan");

        // ジョウロアップ。
        AddToStartStageTextSend("WateringCan", "ジョウロアップ", 0.02f,
            false);

        GetUpScreen.OnUpScreenName("WateringCan", false);
    }

    /// <summary>
    /// 台所の水道（水道）を押したとき。
    /// </summary>
    public override void OnKitchenFaucet() {

        // じょうろ無し。
        if (!Session.GetBoolean("アイテム(じょうろ)", false)) {

            // Without the can item, the text depends on whether the can object is still in the
            // box.
            AudioController.Play("アップ");

            // じょうろあり。
            if (watering_can.activeSelf) {

                // じょうろが無い水道(じょうろが無い注意)。
                AddToStartStageTextSend("じょうろが無い水道", 0.02f, false);

                // 見つからない。
            } else {

                // 水入れていない。
                AddToStartStageTextSend("水入れていない", 0.02f, false);
            }

            // じょうろ有り。
        } else {

            AudioController.Play("st2_st5_水入れる");

            // 水が入った。
            Session.SetBoolean("水が入った", true);
            // Tapping again with the item sets the same flag and shows inwater again, so filling
            // can repeat without changing the outcome.
            inwater.SetActive(true);

            // じょうろアップ(水を入れた)。
            AddToStartStageTextSend("WateringCan", "水を入れた", 0.02f, false);

            GetUpScreen.OnUpScreenName("WateringCan");
        }
    }

    /// <summary>
    /// 枯れた花アップ。
    /// </summary>
    public void OnFlower() {

        // 枯れた花アップ。
        AddToStartStageTextSend("Flower", "枯れた花アップ", 0.02f, false);

        GetUpScreen.OnUpScreenName("Flower");
    }

    /// <summary>
    /// 枯れた花上げる。
    /// </summary>
    public void OnUpFlower() {

        // Without the can item, tapping the flower does nothing.
        if (Session.GetBoolean("アイテム(じょうろ)", false)) {

            // 水入れてあり。
            if (Session.GetBoolean("水が入った", false)) {

                GetItem.ItemUsedToFrame("アイテム(じょうろ)");

                // Both the up-screen pair and the stage pair are swapped, so the map also shows
                // the bloomed flower.
                ActiveChange(flowers[0], flowers[1]);           // 咲いた花。
                ActiveChange(stage_flowers[0], stage_flowers[1]);

                StartCoroutine(IStageClear());

                // 水入れてない。
            } else {
                
                AudioController.Play("アップ");

                // 枯れた花(水入れてなくて気づいてない発言)。
                AddToStartStageTextSend("水入れていない", 0.02f, false);
            }
        }
    }
}
