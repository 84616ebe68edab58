/*
 * Runs a home stage where a typed answer unlocks the kitchen shelf that holds the packing tape,
 * and the tape is then used on the cracked wall to clear. OnAnswerOK checks the typed text against
 * four spellings and sets the "解錠" flag. Until that flag is set, OnKitchenShelf opens the lock
 * panel. Afterwards it defers to the base class and keeps the tape object's visibility in step
 * with the shelf sprite until the tape is taken. OnWallCrack starts IStageClear when the tape flag
 * is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager19 : BaseGameManager
{
    [SerializeField]
    List<GameObject> tapes;

    UIInput ui_input;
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
        GetStageGroup.ActiveStage("ぼくの部屋1");

        window.Init(TweenWindow.State.Close);

        ui_input = UpScreenGroup.GetUpObject("LockPanelInput").GetComponent<UIInput>();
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
        AudioController.Play("アップ");

        var data = GetStageText.GetText("ステージクリア");

        yield return AddToStartStageTextSend(data, "ステージクリア", 0.02f, true, true);

        GetStageClear.EventStart();

        yield break;
    }

    public override void ItemUpScreen(ItemBox itembox)
    {
        base.ItemUpScreen(itembox);

        if (itembox.ItemName.Contains("ガムテープ"))
        {
            AddToStartStageTextSend("PackingTape", "ガムテープアップ", 0.02f, false, true);
        }
        else if (itembox.ItemName.Contains("メモ2"))
        {
            AddToStartStageTextSend("Memo", "メモアップ", 0.02f, false, true);
        }
    }

    /// <summary>
    /// 台所の棚
    /// </summary>
    /// <param name="sprite"></param>
    public override void OnKitchenShelf(SpriteRenderer sprite)
    {
        if (Session.GetBoolean("解錠"))
        {
            base.OnKitchenShelf(sprite);

            // Once the tape is taken, this sync is skipped, so the shelf never shows it again.
            if (!Session.GetBoolean("ガムテープゲット"))
            {
                // Read after the base call, so the tape shows only while the shelf sprite is
                // enabled.
                tapes[0].SetActive(sprite.enabled);
            }
        }
        else
        {
            GetUpScreen.OnUpScreenName("LockPanel", true);
            AddToStartCommonTextSend("LockPanel", "テンキーアップ");
        }
    }

    public void OnPackingTape()
    {
        tapes[0].SetActive(false);
        Session.SetBoolean("ガムテープゲット", true);

        GetItem.OnItemGetTwoString("アイテム(ガムテープ)", "PackingTape", true);
        GetUpScreen.OnUpScreenName("PackingTape", false);
        AddToStartStageTextSend("PackingTape", "ガムテープアップ", 0.02f, false, true);
    }

    /// <summary>
    /// メモ
    /// </summary>
    public void OnMemo()
    {
        GetUpScreen.OnUpScreenName("Memo", true);
        AddToStartStageTextSend("Memo", "メモアップ", 0.02f, false, true);
    }

    /// <summary>
    /// ひび割れた壁
    /// </summary>
    public void OnWallCrack()
    {
        // Checks the session flag named after the tape item; without it the wall only plays its
        // own sound and text.
        if (Session.GetBoolean("アイテム(ガムテープ)"))
        {
            tapes[1].SetActive(true);
            GetItem.ItemUsed("アイテム(ガムテープ)");
            StartCoroutine(IStageClear());
        }
        else
        {
            AudioController.Play("アップ");
            AddToStartStageTextSend("ひび割れた壁");
        }
    }

    public void OnAnswerOK()
    {
        if (Session.GetBoolean("解錠")) return;

        // Accepts the answer in uppercase, lowercase, hiragana or katakana; the result of
        // MultipleContains on the typed text drives both branches below.
        var contain = MyExtention.MultipleContains(ui_input.text, "TOMATO", "tomato", "とまと", "トマト");

        deco.Play(contain);

        if (contain)
        {
            Session.SetBoolean("解錠", true);

            // Disabling the input's collider stops further typing after the correct answer.
            ui_input.collider2D.enabled = false;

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
