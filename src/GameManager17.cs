/*
 * Runs one home stage whose locked box must be opened through a three-letter panel before it can
 * clear. Init caches the three lock-panel labels, the knit up-object and the answer effect. IFade
 * sets the toolbar and stage collision, shows the ads and starts the opening text. Each panel tap
 * steps that panel's index through panelfonts and shows the letter. OnAnswerOK compares the three
 * indices with answers and, on a match, sets the "解錠" session flag. That flag switches
 * OnKusuriyaBox from opening the lock panel to starting IStageClear once the box sprite is
 * enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager17 : BaseGameManager
{
    [SerializeField]
    GameObject ui_yokuruto;

    /// <summary>
    /// Filled in Init in panel order, so position 0..2 here matches the id passed to PanelCheck and
    /// the same position in tapcount and answers.
    /// </summary>
    List<UILabel> panels = new List<UILabel>();
    /// <summary>
    /// Holds each panel's index into panelfonts, starting at 0 from Init; this is the list
    /// OnAnswerOK passes to ListIntEqual along with answers.
    /// </summary>
    List<int> tapcount = new List<int>();
    /// <summary>
    /// Indices into panelfonts in panel order, so a match needs the panels at panelfonts[1], [3]
    /// and [6], that is J, O and Y.
    /// </summary>
    List<int> answers = new List<int>() { 1, 3, 6 }; // 0~7

    /// <summary>
    /// The letters each panel cycles through; its Count decides where PanelCheck wraps.
    /// </summary>
    List<string> panelfonts = new List<string>()
    {
        "A", "J", "I", "O", "S", "Q", "Y", "P"
    };

    GameObject kerotan_knit;
    DecoAnswer deco;

    [ContextMenu("Cache")]
    new void Cache()
    {
        base.Cache();
    }

    #region BaseGameManager

    protected override IEnumerator Init()
    {
        GetStageGroup.SetLocation("自宅");
        GetStageGroup.ActiveStage("居間");

        window.Init(TweenWindow.State.Close);

        kerotan_knit = UpScreenGroup.GetUpObject("KerotanKnit");
        kerotan_knit.SetActive(true);

        var paneltags = new string[3] { "LockPanel1", "LockPanel2", "LockPanel3" };

        for (int i = 0; i < paneltags.Length; i++)
        {
            // The label is the first child of each lock-panel object; OnAnswerOK later reaches
            // back to that parent to disable its collider.
            panels.Add(UpScreenGroup.GetUpObject(paneltags[i]).transform.GetChild(0).GetComponent<UILabel>());
            tapcount.Add(0);
        }

        deco = UpScreenGroup.GetUpObject("DecoAnswer").GetComponent<DecoAnswer>();

        yield return null;
    }

    protected override IEnumerator IFade()
    {
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        GetStageGroup.IsObjColl = true;

        yield return StartCoroutine(base.IFade());

        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerShow("上段バナー");
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
        }

        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.IconShow();
        }

        StartCoroutine(IEventStrat());
    }

    IEnumerator IEventStrat()
    {
        var data = GetStageText.GetText("ステージ開始イベント");

        yield return AddToStartStageTextSend(data, "ステージ開始イベント", 0.02f, true, true);
    }

    #endregion

    IEnumerator IStageClear()
    {
        GetUpScreen.SelectUpScreenClose(string.Empty);
        GetUpScreen.OnUpScreenName("Yokuruto", true);

        var data = GetStageText.GetText("ステージクリア");
        // Needs at least two lines in the stage-clear text; the action shows ui_yokuruto as the
        // second line starts.
        data[1].LinestartAction = () =>
        {
            ui_yokuruto.SetActive(true);
        };
        yield return AddToStartStageTextSend(data, "ステージクリア", 0.02f, true, true);

        // Runs only after the clear text has finished, because the coroutine waits on the text
        // send above.
        GetStageClear.EventStart();

        yield break;
    }

    public override void ItemUpScreen(ItemBox itembox)
    {
        base.ItemUpScreen(itembox);

        if (itembox.ItemName.Contains("鍵"))
        {
            AddToStartStageTextSend("Key", "鍵アップ", 0.02f, false, true);
        }
        else if (itembox.ItemName.Contains("メモ1"))
        {
            AddToStartStageTextSend("Memo", "メモアップ", 0.02f, false, true);
        }
    }

    /// <summary>
    /// 薬屋のお姉ちゃんをタップ
    /// </summary>
    public override void OnTextKusuriya()
    {
        AudioController.Play("タイトルのぼくをタップ");

        // The session flag marks the first tap, so the first text plays once and every later tap
        // gets the second text.
        if (!Session.GetBoolean("薬屋のお姉ちゃんタップ１回目"))
        {
            Session.SetBoolean("薬屋のお姉ちゃんタップ１回目", true);
            AddToStartStageTextSend("薬屋のお姉ちゃんタップ１回目");
        }
        else
        {
            AddToStartStageTextSend("薬屋のお姉ちゃんタップ２回目以降");
        }
    }

    public override void UpKerotan()
    {
        AddToStartStageTextSend("Kerotan", "ケロちゃんアップ");
        GetUpScreen.OnUpScreenName("Kerotan", true);
    }

    public void OnUpKerotan()
    {
        AddToStartCommonTextSend("KerotanKnit", "テンキーアップ");
        GetUpScreen.OnUpScreenName("KerotanKnit", true);
    }

    public override void OnKusuriyaBox(SpriteRenderer sprite)
    {
        // Before the unlock, the box opens the lock panel; after it, an enabled sprite starts the
        // clear and a disabled one falls back to the base handling.
        if (!Session.GetBoolean("解錠"))
        {
            AddToStartCommonTextSend("テンキーアップ");
            GetUpScreen.OnUpScreenName("LockPanel", true);
        }
        else if (sprite.enabled)
        {
            StartCoroutine(IStageClear());
        }
        else
        {
            base.OnKusuriyaBox(sprite);
        }
    }

    /// <summary>
    /// タブレットタップ（テンキー）
    /// </summary>
    public void OnLockPanel()
    {
        AddToStartCommonTextSend("LockPanel", "テンキーアップ");
        GetUpScreen.OnUpScreenName("LockPanel", true);
    }

    public void OnLockPanel1()
    {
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

    private void PanelCheck(int id)
    {
        AudioController.Play("テンキー切り替え");
        var tapid = tapcount[id];

        // Wraps after the last letter: with eight letters, index 7 goes back to 0 and any other
        // index goes up by one, so taps from 0 show J, I, O and so on, then A again after P.
        tapid = tapid >= panelfonts.Count - 1 ? 0 : tapid + 1;

        panels[id].text = panelfonts[tapid];
        // Stored back so the next tap and OnAnswerOK both see the new index.
        tapcount[id] = tapid;
    }

    public void OnAnswerOK()
    {
        // Once unlocked, further OK presses return at once, so the success sound and text play
        // only once.
        if (Session.GetBoolean("解錠")) return;

        var isok = MyExtention.ListIntEqual(tapcount, answers);

        // The answer effect plays on both outcomes, with the result passed in.
        deco.Play(isok);

        if (isok)
        {
            Session.SetBoolean("解錠", true);

            panels.ForEach(item =>
            {
                // The collider sits on the label's parent, the tappable panel, so disabling it
                // freezes the solved letters.
                item.transform.parent.collider2D.enabled = false;
            });
            AudioController.Play("正解");
            AddToStartCommonTextSend("テンキー正解");
        }
        else
        {
            // 間違い
            AudioController.Play("不正解");
            AddToStartCommonTextSend("テンキー不正解");
        }
    }
}
