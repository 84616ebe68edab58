/*
 * Sets up a living-room stage in which the player unwraps a box, reads a memo, opens a tofu box
 * locked by five cycling keypad panels and then hands the tofu to the mother to clear the stage.
 * Init caches two box views, five panel sprites and the answer decoration, and starts each panel
 * counter at 1. IFade fades in, shows ads and starts the opening text. Each panel tap advances its
 * counter and swaps its sprite. OnAnswerOK compares the counters with answers and, on a match,
 * sets the session flag "解錠". OnLockBox reads that flag to open the box.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ゲーム21.
/// </summary>
public class GameManager21 : BaseGameManager
{
    // パネル
    List<UISprite> panels = new List<UISprite>();

    // 答えチェック
    DecoAnswer deco;

    // 包まれた箱
    List<GameObject> boxs = new List<GameObject>();

    // テンキーのボタンを押した回数
    List<int> tapcount = new List<int>();

    // 答えの数字
    List<int> answers = new List<int>(){ 6, 4, 4, 5, 5 };

    /// <summary>
    /// Exposes the base Cache in the Inspector context menu; `new` hides the base member instead of
    /// overriding it.
    /// </summary>
    [ContextMenu("Cache")]
    private new void Cache()
    {
        base.Cache();
    }
    /// <summary>
    /// Every tap handler below indexes the lists filled here, so Init must have run before any
    /// handler is called.
    /// </summary>
    protected override IEnumerator Init()
    {
        // ステージ地帯設置
        GetStageGroup.SetLocation("自宅");
        GetStageGroup.ActiveStage("居間");

        // ウィンドウを閉じておく
        window.Init(TweenWindow.State.Close);

        // Up画面取得
        boxs.Add(UpScreenGroup.GetUpObject("LockBoxClose"));
        // boxs[0] is the closed box and boxs[1] the open one; OnLockBox relies on this order.
        boxs.Add(UpScreenGroup.GetUpObject("LockBoxOpen"));

        // 画面管理
        for (int i = 1; i <= answers.Count; i++)
        {
            // The loop runs once per answer digit (five times), so panels[k] is LockPanel(k+1) and
            // tapcount[k] is its counter. Each counter starts at 1, so the first tap on a panel
            // shows sprite 2.
            panels.Add(UpScreenGroup.GetUpObject("LockPanel" + i).GetComponent<UISprite>());

            // 回数初期化
            tapcount.Add(1);
        }
        // 答えチェックデコ
        deco = UpScreenGroup.GetUpObject("DecoAnswer").GetComponent<DecoAnswer>();

        yield return null;
    }

    protected override IEnumerator IFade()
    {
        // タッチ可能
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        GetStageGroup.IsObjColl = true;

        // フェードインする
        yield return StartCoroutine(base.IFade());

        // バナー実装
        if (Singleton<AdManager>.Instance != null)
        {
            // Both ad calls are skipped when no AdManager instance exists.
            Singleton<AdManager>.Instance.BannerShow("上段バナー");
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
        }
        // アイコン実装
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.IconShow();
        }

        // The opening text is started rather than yielded on, so IFade ends without waiting for
        // it.
        StartCoroutine(IEventStrat());
    }

    // イベント開始
    private IEnumerator IEventStrat()
    {
        List<TextData.Data.Content.Line> data = GetStageText.GetText("ステージ開始イベント");
        yield return AddToStartStageTextSend(data, "ステージ開始イベント");
    }

    //　ステージクリア。
    private IEnumerator IStageClear()
    {
        List<TextData.Data.Content.Line> data = GetStageText.GetText("ステージクリア");
        // The clear event waits until the clear text has been yielded on.
        yield return AddToStartStageTextSend(data, "ステージクリア");

        // クリアに移行する
        GetStageClear.EventStart();
    }

    public override void ItemUpScreen(ItemBox itembox)
    {
        base.ItemUpScreen(itembox);

        // "豆腐箱" is tested before "豆腐" because any name containing the first also contains the
        // second, so the tofu box would otherwise get the tofu text.
        if (itembox.ItemName.Contains("包装箱"))
        {
            AddToStartStageTextSend("PackingBox", "包まれた箱アップ");
        }
        else if (itembox.ItemName.Contains("メモ2"))
        {
            AddToStartStageTextSend("Memo", "包み紙アップ");
        }
        else if (itembox.ItemName.Contains("豆腐箱"))
        {
            AddToStartStageTextSend("LockBox", "箱アップ");
        }
        else if (itembox.ItemName.Contains("豆腐"))
        {
            AddToStartStageTextSend("Tofu", "豆腐アップ");
        }
    }

    public override void OnTextOkatyan()
    {
        // 決定音再生
        AudioController.Play("タイトルのぼくをタップ");

        if (!Session.GetBoolean("アイテム(豆腐)"))
        {
            // Random.Range with int bounds excludes the upper bound, so the suffix is 1, 2 or 3.
            string _text = "お母ちゃんタップ共通" + Random.Range(1, 4);
            AddToStartStageTextSend(_text);
        }
        else
        {
            // アイテム消費
            GetItem.ItemUsed("アイテム(豆腐)");

            // ステージクリア
            StartCoroutine(IStageClear());
        }
    }

    public override void OnTextYaoya()
    {
        // 決定音再生
        AudioController.Play("タイトルのぼくをタップ");
        if (!Session.GetBoolean("八百屋のおじさんタップ１回目"))
        {
            // The flag is set before the text is built, so every later tap takes the else branch.
            Session.SetBoolean("八百屋のおじさんタップ１回目", true);
            List<TextData.Data.Content.Line> _text = GetStageText.GetText("八百屋のおじさんタップ１回目");
            // The wrapped box is granted and shown when line index 1 of the first-tap text starts,
            // not at the moment of the tap, so that text needs at least two lines.
            _text[1].LinestartAction = () =>
            {
                GetItem.OnItemGetTwoString("アイテム(包装箱)", "PackingBox", false);

                // 画面も出す
                GetUpScreen.OnUpScreenName("PackingBox", false);
            };
            AddToStartStageTextSend("八百屋のおじさんタップ１回目");
        }
        else
        {
            AddToStartStageTextSend("八百屋のおじさんタップ２回目以降");
        }
    }

    /// <summary>
    /// Unwrapping consumes the wrapped box, grants the memo and the locked tofu box, then closes
    /// the current up screen and opens the memo's.
    /// </summary>
    public void OnPackingBox()
    {
        // アイテム消費
        GetItem.ItemUsed("アイテム(包装箱)");

        // アイテムゲット。
        GetItem.OnItemGetTwoString("アイテム(メモ2)", "Memo", true);
        GetItem.OnItemGetTwoString("アイテム(豆腐箱)", "LockBox", false);

        // Up画面クローズ
        GetUpScreen.SelectUpScreenClose(string.Empty);
        // 画面次も出す
        GetUpScreen.OnUpScreenName("Memo", false);

        // 「豆腐箱の番号を確認」
        AddToStartStageTextSend("Memo", "包み紙アップ");
    }

    public void OnLockBox()
    {
        // 解除前
        if (!Session.GetBoolean("解錠"))
        {
            // Until the keypad is solved, tapping the box opens the LockPanel up screen instead.
            GetUpScreen.OnUpScreenName("LockPanel", true);
            // 「テンキーがかかっている」
            AddToStartCommonTextSend("LockPanel", "テンキーアップ");
        }
        else
        {
            // After unlocking, ActiveChange runs from the closed to the open view only while the
            // open view is inactive, so repeated taps don't run it again.
            if (!boxs[1].activeSelf)
            {
                ActiveChange(boxs[0], boxs[1]);
            }
        }
    }

    /// <summary>
    /// Swaps the tofu-box item for the tofu; OnTextOkatyan checks the session under the same item
    /// name.
    /// </summary>
    public void OnTofu()
    {
        // アイテム消費。
        GetItem.ItemUsed("アイテム(豆腐箱)");

        // アイテムゲット。
        GetItem.OnItemGetTwoString("アイテム(豆腐)", "Tofu", true);

        // Up画面クローズ
        GetUpScreen.SelectUpScreenClose(string.Empty);
        // 画面次も出す
        GetUpScreen.OnUpScreenName("Tofu", false);

        AddToStartStageTextSend("Tofu", "豆腐アップ");
    }

    public void OnLockPanel1()
    {
        // Each panel button passes its zero-based index into panels and tapcount.
        PanelCheck(0);
    }
    public void OnLockPanel2()
    {
        PanelCheck(1);
    }
    public void OnLockPanel3()
    {
        PanelCheck(2);
    }
    public void OnLockPanel4()
    {
        PanelCheck(3);
    }
    public void OnLockPanel5()
    {
        PanelCheck(4);
    }

    // PanelCheck
    private void PanelCheck(int panelid)
    {
        // 再生
        AudioController.Play("テンキー切り替え");

        int _tap_num = tapcount[panelid];
        // Counters cycle from 1 to 6 and wrap: a counter at 6 becomes 1, and a counter at 3
        // becomes 4.
        _tap_num = (_tap_num >= 6) ? 1 : _tap_num + 1;

        string _sprite = string.Empty;
        // Panels 0–2 use the btn1 sprite set and panels 3–4 the btn2 set, with the new counter as
        // the suffix; counter 4 on panel 1 gives st21_tenkey_btn1_4.
        if (panelid <= 2)
        {
            _sprite = "st21_tenkey_btn1_" + _tap_num;
        }
        else
        {
            _sprite = "st21_tenkey_btn2_" + _tap_num;
        }
        // The sprite and the stored counter change together, so the screen always shows what
        // OnAnswerOK will compare.
        panels[panelid].spriteName = _sprite;

        // 書き換え
        tapcount[panelid] = _tap_num;
    }

    // 答え合わせ
    public void OnAnswerOK()
    {
        // Once unlocked, further submissions do nothing.
        if (Session.GetBoolean("解錠")) return;

        // 答え合わせ
        bool _isok = MyExtention.ListIntEqual(tapcount, answers);

        // 丸付け
        deco.Play(_isok);

        // _isok comes from comparing tapcount with answers (6,4,4,5,5). From the starting counters
        // that means five taps on panel 1, two on panels 2 and 3, and four on panels 4 and 5.
        if (_isok)
        {
            // アイテム消費
            GetItem.ItemUsed("アイテム(メモ2)");

            // The flag stops re-checking here and lets OnLockBox open the box.
            Session.SetBoolean("解錠", true);
            // パネルを押せなくする
            panels.ForEach(item =>
            {
                // Each panel's collider is disabled, so the solved code can no longer be changed.
                item.collider2D.enabled = false;
            });

            // 正解音
            AudioController.Play("正解");

            // 「テンキー正解」
            AddToStartCommonTextSend("テンキー正解");
        }
        else
        {
            // 不正解音
            AudioController.Play("不正解");

            // 「テンキー不正解」
            AddToStartCommonTextSend("テンキー不正解");
        }
    }
}
