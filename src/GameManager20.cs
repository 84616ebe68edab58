/*
 * Runs a home stage where three flowers and a ribbon are gathered, combined into a bouquet and
 * handed over to clear. Init caches the three flower up-objects, and Check activates them one by
 * one as flowers are picked. When all three are active, the single flower items are used and
 * replaced by a combined flowers item. Tapping the ribbon up-screen while holding the flowers, or
 * the flowers up-screen while holding the ribbon, runs ItemSynthesis to make the bouquet.
 * OnTextOkatyan starts IStageClear once the bouquet flag is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager20 : BaseGameManager
{
    /// <summary>
    /// Indexed 0 blue, 1 red, 2 yellow, matching the ids the flower handlers pass to Check.
    /// </summary>
    List<GameObject> flowers = new List<GameObject>();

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

        // Order matters: Check's ids and its flowertags array both assume blue, red, yellow.
        flowers.Add(UpScreenGroup.GetUpObject("FlowerBlue"));
        flowers.Add(UpScreenGroup.GetUpObject("FlowerRed"));
        flowers.Add(UpScreenGroup.GetUpObject("FlowerYellow"));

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
        var data = GetStageText.GetText("ステージクリア");

        yield return AddToStartStageTextSend(data, "ステージクリア", 0.02f, true, true);

        GetStageClear.EventStart();

        yield break;
    }

    public override void ItemUpScreen(ItemBox itembox)
    {
        base.ItemUpScreen(itembox);

        if (itembox.ItemName.Contains("リボン"))
        {
            AddToStartStageTextSend("Ribbon", "包みとリボンアップ", 0.02f, false, true);
        }
        else if (itembox.ItemName.Contains("花束"))
        {
            AddToStartStageTextSend("Bouquet", "花完成", 0.02f, false, true);
        }
        else if (itembox.ItemName.Contains("青花"))
        {
            AddToStartStageTextSend("FlowerBlue", "花アップ不揃い", 0.02f, false, true);
        }
        else if (itembox.ItemName.Contains("赤花"))
        {
            AddToStartStageTextSend("FlowerRed", "花アップ不揃い", 0.02f, false, true);
        }
        else if (itembox.ItemName.Contains("黃花"))
        {
            AddToStartStageTextSend("FlowerYellow", "花アップ不揃い", 0.02f, false, true);
        }
        else if (itembox.ItemName.Contains("花揃い"))
        {
            AddToStartStageTextSend("Flowers", "花アップ揃った", 0.02f, false, true);
        }
    }

    /// <summary>
    /// おかあちゃんをタップ（花束を渡す）
    /// </summary>
    public override void OnTextOkatyan()
    {
        // Holding the bouquet switches this tap to the clear; otherwise the base handling runs.
        if (Session.GetBoolean("アイテム(花束)"))
        {
            StartCoroutine(IStageClear());
        }
        else
        {
            base.OnTextOkatyan();
        }
    }

    /// <summary>
    /// 魚屋のおじさんをタップ
    /// </summary>
    public override void OnTextSakanaya()
    {
        AudioController.Play("タイトルのぼくをタップ");
        AddToStartStageTextSend("魚屋のおじさんタップ");
    }

    /// <summary>
    /// 八百屋のおじさんをタップ
    /// </summary>
    public override void OnTextYaoya()
    {
        AudioController.Play("タイトルのぼくをタップ");

        AddToStartStageTextSend("八百屋のおじさんタップ");
    }

    /// <summary>
    /// 薬屋のお姉ちゃんをタップ
    /// </summary>
    public override void OnTextKusuriya()
    {
        AudioController.Play("タイトルのぼくをタップ");
        AddToStartStageTextSend("薬屋のお姉ちゃんタップ");
    }

    /// <summary>
    /// リボン
    /// </summary>
    public void OnRibbon(GameObject obj)
    {
        obj.SetActive(false);
        GetItem.OnItemGetTwoString("アイテム(リボン)", "Ribbon", true);
        GetUpScreen.OnUpScreenName("Ribbon", false);
        AddToStartStageTextSend("Ribbon", "包みとリボンアップ", 0.02f, false, true);
    }

    /// <summary>
    /// 青い花
    /// </summary>
    public void OnFlowerBlue(GameObject obj)
    {
        // The tapped scene object is hidden before Check records the blue flower as gathered.
        obj.SetActive(false);

        // When this flower completes the set, Check has already given the combined item, so the
        // single-flower item, text and up-screen are skipped.
        if (!Check(0))
        {
            GetItem.OnItemGetTwoString("アイテム(青花)", "FlowerBlue", true);
            AddToStartStageTextSend("FlowerBlue", "花アップ不揃い", 0.02f, false, true);
            GetUpScreen.OnUpScreenName("FlowerBlue", false);
        }
    }

    /// <summary>
    /// 赤い花
    /// </summary>
    public void OnFlowerRed(GameObject obj)
    {
        obj.SetActive(false);
        if (!Check(1))
        {
            GetItem.OnItemGetTwoString("アイテム(赤花)", "FlowerRed", true);
            AddToStartStageTextSend("FlowerRed", "花アップ不揃い", 0.02f, false, true);
            GetUpScreen.OnUpScreenName("FlowerRed", false);
        }
    }

    /// <summary>
    /// 黄色い花
    /// </summary>
    public void OnFlowerYellow(GameObject obj)
    {
        obj.SetActive(false);
        if (!Check(2))
        {
            GetItem.OnItemGetTwoString("アイテム(黃花)", "FlowerYellow", true);
            AddToStartStageTextSend("FlowerYellow", "花アップ不揃い", 0.02f, false, true);
            GetUpScreen.OnUpScreenName("FlowerYellow", false);
        }
    }

    private bool Check(int flowerid)
    {
        // Activating this flower's up-object records it as gathered; activeSelf is the only record
        // of which flowers are in.
        flowers[flowerid].SetActive(true);

        bool allcheck = true;
        // ANDs every flower's state; for example, blue and red active but yellow not gives false.
        for (int i = 0; i < flowers.Count; i++)
        {
            allcheck &= flowers[i].activeSelf;
        }

        if (allcheck)
        {
            string[] flowertags = { "アイテム(青花)", "アイテム(赤花)", "アイテム(黃花)" };

            // The three single flowers are used up together, and the combined item is given in
            // their place.
            GetItem.ItemUsed(flowertags);
            GetItem.OnItemGetTwoString("アイテム(花揃い)", "Flowers", true);

            // This up-screen change happens only when the last flower arrives; earlier picks open
            // their own up-screen in the handlers.
            GetUpScreen.SelectUpScreenClose(string.Empty);
            GetUpScreen.OnUpScreenName("Flowers", false);
            AddToStartStageTextSend("Flowers", "花アップ揃った", 0.02f, false, true);
        }

        return allcheck;
    }

    /// <summary>
    /// リボンアップ（アイテム花揃いで合成）
    /// </summary>
    public void OnUpRibbon()
    {
        // Either combining order reaches the same ItemSynthesis, so the player can start from the
        // ribbon or from the flowers.
        if (Session.GetBoolean("アイテム(花揃い)"))
        {
            ItemSynthesis();
        }
    }

    /// <summary>
    /// 花揃いアップ（アイテムリボンで合成）
    /// </summary>
    public void OnFlowers()
    {
        if (Session.GetBoolean("アイテム(リボン)"))
        {
            ItemSynthesis();
        }
    }

    void ItemSynthesis()
    {
        // Both inputs are used up and the bouquet replaces them; OnTextOkatyan checks a session
        // flag with this same bouquet name.
        string[] itemusedtags = { "アイテム(花揃い)", "アイテム(リボン)" };

        GetItem.ItemUsed(itemusedtags);
        GetItem.OnItemGetTwoString("アイテム(花束)", "Bouquet", true);


        GetUpScreen.SelectUpScreenClose(string.Empty);
        GetUpScreen.OnUpScreenName("Bouquet", false);
        AddToStartStageTextSend("Bouquet", "花完成", 0.02f, false, true);
    }
}
