/*
 * Runs a fish-box stage. Init grants the roped box item, looks up the rope, lid and fish objects
 * plus the three panel labels, and fills tapcount with one zero per panel. Picking up the scissors
 * and using them on the rope hides the rope and swaps the roped box item for the ropeless one,
 * which lets the lid open the panel screen. Each panel tap cycles that panel's digit, and OK
 * compares the digits with answers. On a match, it sets the unlock flag, disables the panels and
 * swaps the lid for the fish, and tapping the fish runs IStageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ゲームマネージャー。
/// ハサミ
/// </summary>
public class GameManager07 : BaseGameManager {

    /// <summary>魚箱選択肢。</summary>
    List<GameObject>fishbox_option = new List<GameObject>();

    /// <summary>パネル配列。</summary>
    List<UILabel>   panels   = new List<UILabel>();

    /// <summary>配列。回数。</summary>
    List<int>       tapcount = new List<int>();

    /// <summary>配列。正解値。</summary>
    List<int>       answers  = new List<int>()
        { 3 ,2, 4 };

    /// <summary>デコアンサー。</summary>
    DecoAnswer      deco;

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

        // Unity上げアイテム取得されているものを保存。
        GetItem.OnItemGetTwoString("アイテム(魚箱紐有り)", "FishBox", false);

        // Index order matters: 0 is the rope, whose active state gates OnFishBoxLib, 1 is the lid
        // and 2 is the fish, the last two being passed to ActiveChange in IPanelAnswer.
        fishbox_option.Add(UpScreenGroup.GetUpObject("FishBoxRope"));
        fishbox_option.Add(UpScreenGroup.GetUpObject("FishBoxlid"));
        fishbox_option.Add(UpScreenGroup.GetUpObject("InFish"));

        // The tag order fixes the panel ids: 0 is red, 1 blue and 2 black, matching the three
        // panel handlers and the positions in answers.
        string[] paneltags = new string[3] { "PanelRed", "PanelBlue", "PanelBlack" };

        for (int i = 0; i < paneltags.Length; i++) {

            // Each label is the first child of its panel object, and OK later disables the
            // collider on that parent.
            var panel = UpScreenGroup.GetUpObject(paneltags[i]).transform.GetChild(0);
            panels.Add(panel.GetComponent<UILabel>());
            // tapcount gets one zero per panel, so it has the same three positions as answers.
            tapcount.Add(0);
        }

        deco = UpScreenGroup.GetUpObject("DecoAnswer").GetComponent<DecoAnswer>();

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

        if (AdManager.Instance != null) {
            AdManager.Instance.BannerShow("上段バナー");
            AdManager.Instance.BannerShow("下段バナー");
        }

        if (AdManager.Instance != null) {
            AdManager.Instance.IconShow();
        }

        StartCoroutine(IEventStrat());
    }

    /// <summary>
    /// ステージ開始。
    /// </summary>
    /// <returns>IEnumerator</returns>
    IEnumerator IEventStrat() {

        // ステージ開始イベント再生後。
        var data = GetStageText.GetText("ステージ開始イベント");

        yield return AddToStartStageTextSend(data,
            "ステージ開始イベント", 0.02f, true);
    }

    /// <summary>
    /// ステージクリア。
    /// </summary>
    /// <returns>IEnumerator</returns>
    IEnumerator IStageClear() {
        
        // クリア演出全部見てほしいので
        // 上画面を
        GetUpScreen.OnUpScreenClose();          // 閉じて。
        // Closing first and then opening the fish screen leaves only that screen up while the
        // clear text plays.
        GetUpScreen.OnUpScreenName("Fish");     // 2つ目を開く。

        // ステージクリアイベント番号終了後。
        yield return AddToStartStageTextSend("ステージクリア", 0.02f,
            true, true);
        
        GetStageClear.EventStart();		// ステージクリア(ステージ切り替えへ)。
    }

    /// <summary>
    /// UpScreen設定。
    /// </summary>
    /// <param name="itembox">アイテムボックス。</param>
    public override void ItemUpScreen(ItemBox itembox) {

        base.ItemUpScreen(itembox);
        
        // 魚箱アップ。
        if (itembox.ItemName.Contains("魚箱")) {

            AddToStartStageTextSend("FishBox", "箱アップ", 0.02f, false);

            // ハサミアップ。
        } else if (itembox.ItemName.Contains("ハサミ")) {

            AddToStartStageTextSend("Scissors", "ハサミアップ", 0.02f, false);
        }
    }

    /// <summary>
    /// ハサミ上げる。
    /// </summary>
    /// <param name="obj">object。</param>
    public void OnScissors(GameObject obj) {

        // The tapped object is passed in and hidden, so the scissors cannot be picked up twice.
        obj.SetActive(false);       // ハサミを非アクティブ。
        
        // ハサミアップ。
        AddToStartStageTextSend("Scissors", "ハサミアップ", 0.02f, false);
        GetItem.OnItemGetTwoString("アイテム(ハサミ)", "Scissors");

        GetUpScreen.OnUpScreenName("Scissors", false);
    }

    /// <summary>
    /// 魚箱紐あり。
    /// </summary>
    public void OnFishBoxRope() {

        // 魚箱紐有り。
        if (Session.GetBoolean("アイテム(ハサミ)", false)) {

            // Without the scissors, tapping the rope does nothing.
            AudioController.Play("st7_ハサミ");

            GetItem.ItemUsed("アイテム(ハサミ)");

            fishbox_option[0].SetActive(false);     // 魚箱紐有りを非アクティブ。
            GetItem.ItemUsed("アイテム(魚箱紐有り)");       // 魚箱紐有りを非アクティブ。
            GetItem.OnItemGetTwoString("アイテム(魚箱紐無し)", "FishBox", false);

            GetUpScreen.SelectUpScreenClose("FishBox");

            AddToStartStageTextSend("ハサミで紐を切る", 0.02f, false);
        }
    }

    /// <summary>
    /// 魚箱フタ。
    /// </summary>
    public void OnFishBoxLib() {

        // 魚箱フタ。
        if (!fishbox_option[0].activeSelf) {

            // The panel screen opens only after OnFishBoxRope has hidden the rope object.
            AddToStartCommonTextSend("FishBoxPanel", "テンキーアップ", 0.02f, false);
            GetUpScreen.OnUpScreenName("FishBoxPanel");
        }
    }

    /// <summary>
    /// UpFishBoxPanel_Red。
    /// </summary>
    public void OnUpFishBoxPanelRed() {

        PanelCheck(0);
    }

    /// <summary>
    /// UpFishBoxPanel_Blue。
    /// </summary>
    public void OnUpFishBoxPanelBlue() {

        PanelCheck(1);
    }

    /// <summary>
    /// UpFishBoxPanel_Black。
    /// </summary>
    public void OnUpFishBoxPanelBlack() {

        PanelCheck(2);
    }

    /// <summary>
    /// パネルチェック。
    /// </summary>
    /// <param name="id">ないぶID。</param>
    void PanelCheck(int id) {

        AudioController.Play("テンキー切り替え");

        int tap = tapcount[id];
        // Each tap adds one and wraps 9 back to 0: from 3 a tap gives 4, and from 9 it gives 0.
        tap = tap >= 9 ? 0 : tap + 1;

        // テキスト。
        panels[id].text  = tap.ToString();
        // The label and tapcount are kept in step, and OK reads only tapcount.
        tapcount[id] = tap;
    }

    /// <summary>
    /// OK！を押したとき。
    /// </summary>
    public void OnUpFishBoxPanelOK() {

        // After unlocking, OK is ignored, so the answer is not checked again.
        if (Session.GetBoolean("解錠", false)) {
            return;
        }

        // With answers {3, 2, 4}, the red panel must read 3, blue 2 and black 4. The deco shows
        // the result either way.
        bool is_same = MyExtention.ListIntEqual(tapcount, answers);
        deco.Play(is_same);

        if (is_same) {

            Session.SetBoolean("解錠", true);

            panels.ForEach(item => {
                // Disabling each panel's collider freezes the digits once the box is open.
                item.transform.parent.collider2D.enabled = false;
            });

            AudioController.Play("正解");

            StartCoroutine(IPanelAnswer());
        } else {
            AudioController.Play("不正解");

            // テンキー不正解。
            AddToStartCommonTextSend("テンキー不正解", 0.02f, false);
        }
    }

    /// <summary>
    /// 答え合わせ。
    /// </summary>
    /// <returns>IEnumerator</returns>
    IEnumerator IPanelAnswer() {

        // The lid-to-fish swap happens at once, and the wait only delays closing the box screen so
        // the deco result stays visible.
        ActiveChange(fishbox_option[1], fishbox_option[2]);

        yield return new WaitForSeconds(0.25f);       // デコ演出を見せる。
        
        GetUpScreen.SelectUpScreenClose("FishBox");

        // テンキー正解。
        yield return AddToStartCommonTextSend("テンキー正解", 0.02f, false);
    }

    /// <summary>
    /// 魚箱フタ。
    /// </summary>
    public void OnUpBoxinFish() {

        // Tapping the fish inside the opened box starts the clear sequence.
        StartCoroutine(IStageClear());
    }
}
