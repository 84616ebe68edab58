/*
 * Runs a home stage where a panel lock guards the armoire, and both the knit and the wool must be
 * taken from it to clear. Init caches three sprite panels, each starting at value 1, the two item
 * objects and the answer effect. PanelCheck cycles each panel's image and value; OnAnswerOK sets
 * the "解錠" flag on a match, after which UpArmoire hands over to the base class. Each pickup hides
 * its object and starts a coroutine that runs IStageClear once IsItemLeft reports both hidden.
 * IStageClear fades to another room, marks both items used and plays the clear text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GameManager18 : BaseGameManager
{
    [SerializeField]
    GameObject ui_yokuruto;

    /// <summary>
    /// Index 0 is the knit object and 1 the wool; OnKnit, OnWool and IsItemLeft all rely on this
    /// order.
    /// </summary>
    List<GameObject> armoires = new List<GameObject>();
    /// <summary>
    /// Panel sprites in the same order as tapcount and answers; the second one uses its own image
    /// set in PanelCheck.
    /// </summary>
    List<UISprite> panels = new List<UISprite>();
    /// <summary>
    /// Each panel's value in the range 1..5, starting at 1 from Init; PanelCheck keeps it in range
    /// and builds the sprite name from it.
    /// </summary>
    List<int> tapcount = new List<int>();
    /// <summary>
    /// Required values per panel, in the same order as panels and tapcount.
    /// </summary>
    List<int> answers = new List<int>() { 3, 4, 2 }; // 1~5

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
            panels.Add(UpScreenGroup.GetUpObject(paneltags[i]).GetComponent<UISprite>());
            tapcount.Add(1);
        }

        armoires.Add(UpScreenGroup.GetUpObject("Knit"));
        armoires.Add(UpScreenGroup.GetUpObject("Wool"));
        // Both items start visible; IsItemLeft later treats a hidden item as one already taken.
        armoires.ForEach(obj =>
        {
            obj.SetActive(true);
        });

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
        // Item taps and up-screens are shut before the fade, so no other action starts while the
        // scene changes.
        GetItem.IsItemColl(false);
        GetUpScreen.AllUpScreenClose();
        // The loading animation is off only for this fade and is turned back on right after it.
        GetFade.IsLodingAnima = false;

        // The callback runs under a 0.5-second white fade, so the items are used up and the room
        // is swapped while the screen is covered.
        yield return StartCoroutine(GetFade.TransFade(0.5f,
            () =>
            {
                var blanketTags = new string[2] { "アイテム(ニット)", "アイテム(羊毛)" };

                GetItem.ItemUsed(blanketTags);
                blanket.SetActive(true);
                GetStageGroup.SetLocation("自宅");
                GetStageGroup.ActiveStage("おかあちゃんの部屋");
            }, Color.white));

        GetFade.IsLodingAnima = true;

        // The clear text starts only after the fade coroutine has ended.
        var data = GetStageText.GetText("ステージクリア");

        yield return AddToStartStageTextSend(data, "ステージクリア", 0.02f, true, true);

        GetStageClear.EventStart();

        yield break;
    }

    public override void ItemUpScreen(ItemBox itembox)
    {
        base.ItemUpScreen(itembox);

        if (itembox.ItemName.Contains("ニット"))
        {
            AddToStartStageTextSend("Knit", "ニットアップ", 0.02f, false, true);
        }
        else if (itembox.ItemName.Contains("羊毛"))
        {
            AddToStartStageTextSend("Wool", "毛糸玉アップ", 0.02f, false, true);
        }
    }

    /// <summary>
    /// 薬屋のお姉ちゃんをタップ
    /// </summary>
    public override void OnTextKusuriya()
    {
        AudioController.Play("タイトルのぼくをタップ");
        AddToStartStageTextSend("薬屋のおねえさん");
    }

    /// <summary>
    /// タンス（お母さんの部屋）
    /// </summary>
    public override void UpArmoire()
    {
        // Until the panel is solved, the armoire opens the lock panel instead of its base
        // behavior.
        if (!Session.GetBoolean("解錠"))
        {
            GetUpScreen.OnUpScreenName("LockPanel", true);
            AddToStartCommonTextSend("LockPanel", "テンキーアップ");
        }
        else
        {
            base.UpArmoire();
        }
    }

    /// <summary>
    /// セーター
    /// </summary>
    public void OnKnit()
    {
        // Hiding this before the coroutine starts lets IsItemLeft see that the knit has been
        // taken.
        armoires[0].SetActive(false);
        GetItem.OnItemGetTwoString("アイテム(ニット)", "Knit", true);
        GetUpScreen.OnUpScreenName("Knit", false);
        StartCoroutine(IGetKnit());
    }

    /// <summary>
    /// 毛糸球
    /// </summary>
    public void OnWool()
    {
        // Same order as OnKnit: the wool is hidden first so IGetWool's IsItemLeft counts it as
        // taken.
        armoires[1].SetActive(false);
        GetItem.OnItemGetTwoString("アイテム(羊毛)", "Wool", true);
        GetUpScreen.OnUpScreenName("Wool", false);
        StartCoroutine(IGetWool());
    }

    IEnumerator IGetKnit()
    {
        // While an item remains, SelectUpScreenClose is called with "Knit" before the text; on the
        // last pickup that call is skipped.
        if (IsItemLeft())
            GetUpScreen.SelectUpScreenClose("Knit");

        // Clear waits for this text to finish, and the check runs again because the other item may
        // have been taken during the wait. On the last pickup the items stay untappable while the
        // text shows: an item's text would stop this one, and the clear would never come.
        yield return AddToStartStageTextSend("Knit", "ニットアップ", 0.02f, !IsItemLeft(), true);
        if (!IsItemLeft())
            StartCoroutine(IStageClear());
    }

    IEnumerator IGetWool()
    {
        // Same check as IGetKnit, here for the wool up-screen.
        if (IsItemLeft())
            GetUpScreen.SelectUpScreenClose("Wool");

        // Same wait-and-recheck as IGetKnit: the last flag is true only when no item is left, and
        // the check after the wait decides the clear.
        yield return AddToStartStageTextSend("Wool", "毛糸玉アップ", 0.02f, !IsItemLeft(), true);

        if (!IsItemLeft())
            StartCoroutine(IStageClear());
    }

    bool IsItemLeft()
    {
        // True while either object is active; for example, knit taken and wool still shown gives
        // true, both taken gives false.
        return armoires[0].activeSelf || armoires[1].activeSelf;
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

    private void PanelCheck(int panelid)
    {
        AudioController.Play("テンキー切り替え");
        var tapid = tapcount[panelid];

        // Wraps 5 back to 1, so taps from 1 show 2, 3, 4, 5 and then 1 again.
        tapid = tapid >= 5 ? 1 : tapid + 1;
        string path = string.Empty;

        // Panels 0 and 2 share one image set and panel 1 uses the other; for example, panel 1 at
        // value 3 builds its name from "st18_tenkey_btn_2_" and 3.
        if (panelid != 1)
        {
            path = PublicMethod.StringBuild("st18_tenkey_btn_1_", tapid);
        }
        else
        {
            path = PublicMethod.StringBuild("st18_tenkey_btn_2_", tapid);
        }

        panels[panelid].spriteName = path;
        tapcount[panelid] = tapid;
    }

    public void OnAnswerOK()
    {
        // Only the first correct answer sets the flag and plays the success; later presses return
        // at once.
        if (Session.GetBoolean("解錠")) return;

        var isok = MyExtention.ListIntEqual(tapcount, answers);

        deco.Play(isok);

        if (isok)
        {
            Session.SetBoolean("解錠", true);

            panels.ForEach(item =>
            {
                // Here the collider is on the sprite object itself, so solved panels stop taking
                // taps.
                item.collider2D.enabled = false;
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
