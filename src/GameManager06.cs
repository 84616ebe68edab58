/*
 * Runs a chain of shop conversations in which each tap's text depends on Session flags, so the
 * stage moves forward in one order only. The greengrocer gives the letter, and posting it sets the
 * posted flag; the greengrocer then gives the strawberry. The pharmacy trades the strawberry for
 * candy, and the fish shop takes the candy and starts IStageClear. Texts that need a side effect
 * are fetched with GetStageText and get a LinestartAction at a fixed line index that opens an up
 * screen. They are then played, and the item is granted only after the text finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ゲームマネージャー。
/// 手紙
/// </summary>
public class GameManager06 : BaseGameManager {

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
        // The first line of the start text is flagged before it plays.
        data[0].IsLine = true;

        // Because data[0] is written before playing, the start text must have at least one line.
        yield return AddToStartStageTextSend(data, "ステージ開始イベント", 0.02f, false);
    }

    /// <summary>
    /// ステージクリア。
    /// </summary>
    /// <returns>IEnumerator</returns>
    IEnumerator IStageClear() {

        // データ取得。
        var data = GetStageText.GetText("ステージクリア");

        // 郵便ポスト後。
        data[1].LinestartAction = () => GetUpScreen.OnUpScreenName("FishBox",
            false);

        // ステージクリアイベント番号終了後。
        yield return AddToStartStageTextSend(data, "ステージクリア", 0.02f,
            true, true);

        GetUpScreen.OnUpScreenClose();
        GetStageClear.EventStart();		// ステージクリア(ステージ切り替えへ)。
    }

    /// <summary>
    /// UpScreen設定。
    /// </summary>
    /// <param name="itembox">アイテムボックス。</param>
    public override void ItemUpScreen(ItemBox itembox) {

        // After the base handling, the first name match among strawberry, candy and letter picks
        // the text, and other items get none.
        base.ItemUpScreen(itembox);

        // 苺かごアップ。
        if (itembox.ItemName.Contains("苺")) {

            AddToStartStageTextSend("Strawberry", "苺アップ", 0.02f, false);

            // あめアップ。
        } else if (itembox.ItemName.Contains("飴")) {

            AddToStartStageTextSend("Candy", "あめアップ", 0.02f, false);

            // 手紙アップ。
        } else if (itembox.ItemName.Contains("手紙")) {

            AddToStartStageTextSend("Letter", "手紙アップ", 0.02f, false);
        }
    }

    /// <summary>
    /// 八百屋タップ。
    /// </summary>
    public override void OnTextYaoya() {
        
        // The sound plays on every tap, before any branch is chosen.
        AudioController.Play("タイトルのぼくをタップ");

        // 手紙を出した後じゃなければ。
        if (!Session.GetBoolean("手紙出した", false)) {

            // 八百屋のおじさんタップ１回目(手紙をもらういきさつ)。
            if (!Session.GetBoolean("八百屋のおじさんタップ１回目", false)) {

                // The flag is set before the coroutine starts, so a tap while the letter text is
                // still playing falls into the repeat branch.
                Session.SetBoolean("八百屋のおじさんタップ１回目", true);
                StartCoroutine(IGetLetter());

            // 八百屋のおじさんタップ２回目以降。
            } else {
                
                AddToStartStageTextSend(
                    "八百屋のおじさんタップ２回目以降", 0.02f, false);
            }

            // 手紙を出した後なら。
        } else {

            // 手紙お願いもらって、出した後初回タップ。
            if (!Session.GetBoolean("手紙出した後の八百屋タップ", false)) {

                // As with the letter, setting the flag first sends any further tap to the
                // finished-event text.
                Session.SetBoolean("手紙出した後の八百屋タップ", true);
                StartCoroutine(IGetStrawberry());

                // 手紙お願いもらってから２回目以降。
            } else {

                // そんなラストねんからいつまでも遊んでちゃあ
                // いけないよ、早くお行き、走っていきなよ。
                AddToStartStageTextSend(
                    "八百屋イベント終了後八百屋のおじさんタップ", 0.02f, false);
            }
        }
    }

    /// <summary>
    /// 手紙。
    /// </summary>
    /// <returns>IEnumerator</returns>
    IEnumerator IGetLetter() {

        // The close sound is disabled before this sequence plays.
        GetTextWindow.IsCloseSound = false;

        var data = GetStageText.GetText("八百屋のおじさんタップ１回目");
        // Line index 3 opens the letter up screen as it starts, so this text must have at least
        // four lines.
        data[3].LinestartAction = () => {

            // 手紙アップ。
            GetUpScreen.OnUpScreenName("Letter", false);
        };

        GetTextWindow.IsCloseSound = false;

        yield return AddToStartStageTextSend(data,
            "八百屋のおじさんタップ１回目", 0.02f, true);

        // The letter is granted only after the whole text has played.
        GetItem.OnItemGetTwoString("アイテム(手紙)", "Letter");
    }

    /// <summary>
    /// 苺。
    /// </summary>
    /// <returns>IEnumerator</returns>
    IEnumerator IGetStrawberry() {

        GetTextWindow.IsCloseSound = false;

        var data = GetStageText.GetText("手紙出した後八百屋さんをタップ");
        // The strawberry screen opens as the very first line starts.
        data[0].LinestartAction = () => {

            // 苺アップ。
            GetUpScreen.OnUpScreenName("Strawberry", false);
        };

        GetTextWindow.IsCloseSound = false;

        yield return AddToStartStageTextSend(data,
            "手紙出した後八百屋さんをタップ", 0.02f, true);

        GetItem.OnItemGetTwoString("アイテム(苺)", "Strawberry");
    }

    /// <summary>
    /// 薬屋。
    /// </summary>
    public override void OnTextKusuriya() {
        
        AudioController.Play("タイトルのぼくをタップ");

        // 飴ゲット。
        if (Session.GetBoolean("飴ゲット", false)) {
            
            AddToStartStageTextSend(
                "薬屋イベント終了後薬屋おねえさんタップ", 0.02f, false);

        // 飴ゲットまで。
        } else {

            // 薬屋おねえさんタップ１回目(くしゃみにより、飴をもらう)。
            if (!Session.GetBoolean("薬屋おねえさんタップ１回目", false)) {

                // The first visit always plays the intro text, even when the strawberry is already
                // held, so the trade needs a second tap.
                Session.SetBoolean("薬屋おねえさんタップ１回目", true);
                AddToStartStageTextSend(
                    "薬屋おねえさんタップ１回目", 0.02f, true);

                // 薬屋おねえさんタップ２回目以降(美味しい苺を食べる)。
            } else if (!Session.GetBoolean("アイテム(苺)", false)) {

                AddToStartStageTextSend("薬屋おねえさんタップ２回目以降", 0.02f, false);

                // アイテム苺あり。
            } else {

                // Setting the candy flag and using the strawberry before the coroutine starts
                // sends later taps straight to the finished branch.
                Session.SetBoolean("飴ゲット", true);
                GetItem.ItemUsed("アイテム(苺)");
                StartCoroutine(IGetCandy());
            }
        }
    }

    /// <summary>
    /// 薬屋飴。
    /// </summary>
    /// <returns>IEnumerator</returns>
    IEnumerator IGetCandy() {

        GetTextWindow.IsCloseSound = false;

        var data = GetStageText.GetText("苺を薬屋さんにあげる");
        // Index 3 again, so this text also needs at least four lines.
        data[3].LinestartAction = () => {

            // あめアップ。
            GetUpScreen.OnUpScreenName("Candy", false);
        };

        GetTextWindow.IsCloseSound = false;

        yield return AddToStartStageTextSend(data,
            "苺を薬屋さんにあげる", 0.02f, true);

        GetItem.OnItemGetTwoString("アイテム(飴)", "Candy");
    }

    /// <summary>
    /// 魚屋。
    /// </summary>
    public override void OnTextSakanaya() {
        
        AudioController.Play("タイトルのぼくをタップ");

        // 魚屋のおじさんタップ１回目(引き出しの引き方を教える)。
        if (!Session.GetBoolean("魚屋のおじさんタップ１回目", false)) {

            // Like the pharmacy, the first visit plays only the intro, even if the candy is held.
            Session.SetBoolean("魚屋のおじさんタップ１回目", true);
            AddToStartStageTextSend(
                "魚屋のおじさんタップ１回目", 0.02f, true);

            // 魚屋のおじさんタップ２回目以降(紐を切るために、飴がほしいと言われる)。
        } else if (!Session.GetBoolean("アイテム(飴)", false)) {

            AddToStartStageTextSend("魚屋のおじさんタップ２回目以降", 0.02f, false);

            // 飴ゲット。
        } else {

            // Handing over the candy is the last step and goes straight to the clear sequence.
            GetItem.ItemUsed("アイテム(飴)");
            StartCoroutine(IStageClear());
        }
    }

    /// <summary>
    /// 手紙出す。
    /// </summary>
    public void OnUpPost() {
        
        // 手紙アイテムあり。
        if (Session.GetBoolean("アイテム(手紙)", false)) {

            // Without the letter item the post does nothing. With it, the posted flag switches the
            // greengrocer to the strawberry branch.
            AudioController.Play("st6_ポスト投函");

            // 手紙出した。
            Session.SetBoolean("手紙出した", true);
            AddToStartStageTextSend("手紙を出す", 0.02f, false);

            GetItem.ItemUsed("アイテム(手紙)");
        }
    }
}
