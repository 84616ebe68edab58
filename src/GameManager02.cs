/*
 * Runs the water-jug stage in "おかあちゃんの部屋" with the window closed. Init caches the two jug
 * up-screen objects. The player picks up the jug item, toggles the jug open in the up-screen, and
 * then taps the cup. OnUpWaterJug records the open state in the Session flag that OnCop reads, and
 * pouring from the open jug uses up the item and starts IStageClear. The fade-in shows the banners
 * and the icon, then starts the opening event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ゲームマネージャ
/// </summary>
public class GameManager02 : BaseGameManager
{
    #region オブジェクト保持用
    /// <summary>
    /// Index 0 holds the object fetched as "WaterJugClose" and index 1 the one fetched as
    /// "WaterJugOpen". OnUpWaterJug depends on this order.
    /// </summary>
    List<GameObject> waterjugs = new List<GameObject>();
    #endregion

    [ContextMenu("Cache")]//メソッド名がそのままメニュー名になる
    void Cache()
    {
        base.Cache();
    }

    protected override IEnumerator Init()
    {
        GetStageGroup.SetLocation("自宅");
        GetStageGroup.ActiveStage("おかあちゃんの部屋");
        window.Init(TweenWindow.State.Close);
        //※ここから下　GameManagerのInitメソッド内に記述してください※
        #region オブジェクトを保持する
        waterjugs.Add(UpScreenGroup.GetUpObject("WaterJugClose"));
        waterjugs.Add(UpScreenGroup.GetUpObject("WaterJugOpen"));
        #endregion
        //※ここまで上　GameManagerのInitメソッド内に記述してください※
        yield return null;
    }

    protected override IEnumerator IFade()
    {
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);    //全て非アクティブ
        GetStageGroup.IsObjColl = true;
        yield return StartCoroutine(base.IFade());
        if (AdManager.Instance != null)
        {
            AdManager.Instance.BannerShow("上段バナー");
            AdManager.Instance.BannerShow("下段バナー");
        }
        if (AdManager.Instance != null)
            AdManager.Instance.IconShow();
        StartCoroutine(IEventStrat());
    }

    /// <summary>
    /// イベント
    /// </summary>
    /// <returns></returns>
    IEnumerator IEventStrat()
    {
        yield return AddToStartStageTextSend("ステージ開始イベント", 0.02f, true, true, null, null);
    }

    /// <summary>
    /// クリア
    /// </summary>
    /// <returns></returns>
    IEnumerator IStageClear()
    {
        // Delays the clear text by 0.4 seconds after OnCop has played the pour sound and swapped
        // the cup objects.
        yield return new WaitForSeconds(0.4f);
        yield return AddToStartStageTextSend("ステージクリア", 0.02f, true, true, null, null);
        GetStageClear.EventStart();
    }

    #region アイテム
    public override void ItemUpScreen(ItemBox itembox)
    {
        base.ItemUpScreen(itembox);
        if(itembox.ItemName.Contains("水差し"))
        {
            AddToStartStageTextSend("WaterJug", "ポットアップ", 0.02f, false, true, null, null);
        }
    }
    #endregion

    #region オブジェクトクリック時
    public void OnCop(GameObject defaultobj, GameObject obj)
    {
        // There are three outcomes. Without the jug item, a hint plays. With the jug still closed,
        // a different text plays and nothing changes. Only with the jug open is the cup swapped,
        // the item used and the stage cleared.
        if(Session.GetBoolean("アイテム(水差し)", false))
        {
            if(!Session.GetBoolean("水差し開いてる", false))
            {
                AudioController.Play("アップ");
                AddToStartStageTextSend("ポットの口開けずに水を注ぐ", 0.02f, false, true, null, null);
            }
            else
            {
                AudioController.Play("st2_st5_水入れる");
                ActiveChange(defaultobj, obj);
                GetItem.ItemUsed("アイテム(水差し)");
                StartCoroutine(IStageClear());
            }
            
        }
        else
        {
            AudioController.Play("アップ");
            AddToStartStageTextSend("水の無くなったコップをタップ", 0.02f, false, true, null, null);
        }
    }

    public override void OnKitchenFaucet()
    {
        AudioController.Play("タップ");
        AddToStartStageTextSend("玄関の水道をタップ", 0.02f, false, true, null, null);
    }

    public void OnWaterJug(GameObject obj)
    {
        // One tap hides the jug in the scene, grants the item and opens its up-screen with text.
        obj.SetActive(false);
        GetItem.OnItemGetTwoString("アイテム(水差し)", "WaterJug", true);
        GetUpScreen.OnUpScreenName("WaterJug", false);
        AddToStartStageTextSend("WaterJug", "ポットアップ", 0.02f, false, true, null, null);
    }

    public void OnUpWaterJug()
    {
        AudioController.Play("st2_ポット開閉");
        ActiveChange(waterjugs[0], waterjugs[1]);
        // Stores whether the object fetched as "WaterJugOpen" is active after the swap, so the
        // flag follows each toggle and OnCop can tell an open jug from a closed one.
        Session.SetBoolean("水差し開いてる", waterjugs[1].activeSelf);
    }
    #endregion
}
