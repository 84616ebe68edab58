/*
 * Runs the TV stage in "居間": the player talks to the mother, unlocks the shelf under the TV with a
 * three-panel code, takes the remote and uses it on the TV. Init caches one PanelStage4 for each
 * entry in answers, named "LockPanel1" upward. Session flags chain the steps. The first mother tap
 * enables the shelf, and "パネル正解" unlocks it. Holding the remote item makes a TV tap switch the TV
 * on and start IStageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// ゲームマネージャ
/// </summary>
public class GameManager04 : BaseGameManager
{
    #region フィールド
    [SerializeField]
    GameObject remocon;
    [SerializeField]
    GameObject tv_contents;
    /// <summary>
    /// These are the expected panel counts, in panel order. The list's length also sets how many
    /// LockPanel objects Init fetches.
    /// </summary>
    List<int> answers = new List<int>()
    { 3, 1, 2 };
    #endregion

    #region オブジェクト保持用
    /// <summary>
    /// OnPanelTop, OnPanelMiddle and OnPanelBottom drive panels[0], panels[1] and panels[2]
    /// respectively.
    /// </summary>
    List<PanelStage4> panels = new List<PanelStage4>();
    #endregion

    [ContextMenu("Cache")]//メソッド名がそのままメニュー名になる
    void Cache()
    {
        base.Cache();
    }

    protected override IEnumerator Init()
    {
        GetStageGroup.SetLocation("自宅");
        GetStageGroup.ActiveStage("居間");
        window.Init(TweenWindow.State.Close);
        //※ここから下　GameManagerのInitメソッド内に記述してください※
        #region オブジェクトを保持する
        for (int i = 1; i <= answers.Count; i++)
        {
            string _tag = PublicMethod.StringBuild("LockPanel", i);
            panels.Add(UpScreenGroup.GetUpObject(_tag).GetComponent<PanelStage4>());
        }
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
        yield return AddToStartStageTextSend("ステージクリア", 0.02f, true, true, null, null);
        GetStageClear.EventStart();
    }


    #region アイテム
    public override void ItemUpScreen(ItemBox itembox)
    {
        base.ItemUpScreen(itembox);
        if(itembox.ItemName.Contains("リモコン"))
        {
            AddToStartStageTextSend("RemoteController", "リモコンアップ", 0.02f, false, true, null, null);
        }
    }
    #endregion

    #region オブジェクトクリック時
    public override void OnTextOkatyan()
    {
        AudioController.Play("アップ");
        // The first tap sets a flag that OnTVDownShelf and OnTextTV check before moving past their
        // opening texts.
        if (!Session.GetBoolean("おかあちゃんタップ1回目", false))
        {
            Session.SetBoolean("おかあちゃんタップ1回目", true);
            AddToStartStageTextSend("おかあちゃんタップ１回目", 0.02f, true, true, null, null);
        }
        else
        {
            AddToStartStageTextSend("おかあちゃんタップ２回目以降", 0.02f, false, true, null, null);
        }
    }

    public void OnDustBox(GameObject obj)
    {
        AddToStartStageTextSend("DustBox", "ゴミ箱アップ", 0.02f, false, true, null, null);
        GetUpScreen.OnUpScreenName("DustBox", true);
    }

    public override void OnTVDownShelf(SpriteRenderer sprite)
    {
        // There are three gates, checked in order. Before the first mother tap, only a text plays.
        // Before the code is solved, the lock panel up-screen opens. After that, the base shelf
        // handling runs.
        if (!Session.GetBoolean("おかあちゃんタップ1回目", false))
        {
            AudioController.Play("アップ");
            AddToStartStageTextSend("行く前のTV下棚", 0.02f, false, true, null, null);
            return;
        }
        if (!Session.GetBoolean("パネル正解", false))
        {
            TVDownShelfLock();
            return;
        }
        base.OnTVDownShelf(sprite);
        // Until the remote is taken, its visibility follows the shelf sprite's enabled state, as
        // left by the base handler.
        if (!Session.GetBoolean("リモコンゲット", false))
        {
            //リモコン条件追加
            remocon.SetActive(sprite.enabled);
        }
    }

    /// <summary>
    /// パネルアップ
    /// </summary>
    void TVDownShelfLock()
    {
        AddToStartCommonTextSend("TVDownShelfLock", "テンキーアップ", 0.02f, false, true, null, null);
        GetUpScreen.OnUpScreenName("TVDownShelfLock", true);
    }

    /// <summary>
    /// リモコンタップ時
    /// </summary>
    public void OnRemoteController()
    {
        // The flag is set first, so later shelf taps no longer show the remote again.
        Session.SetBoolean("リモコンゲット", true);
        remocon.SetActive(false);
        GetItem.OnItemGetTwoString("アイテム(リモコン)", "RemoteController", true);
        AddToStartStageTextSend("RemoteController", "リモコンアップ", 0.02f, false, true, null, null);
        GetUpScreen.OnUpScreenName("RemoteController", false);
    }

    public override void OnTextTV()
    {
        // Holding the remote item switches the TV on. Without it, the text that plays depends on
        // whether the mother has been tapped yet.
        if(!Session.GetBoolean("アイテム(リモコン)", false))
        {
            if (Session.GetBoolean("おかあちゃんタップ1回目", false))
            {
                AudioController.Play("アップ");
                AddToStartStageTextSend("TVつける前", 0.02f, false, true, null, null);
            }
            else
            {
                base.OnTextTV();
            }
        }
        else
        {
            OnRemoteControllerON();
        }
        
    }

    /// <summary>
    /// リモコンがあるから起動する際！
    /// </summary>
    public void OnRemoteControllerON()
    {
        AudioController.Play("アップ");
        tv_contents.SetActive(true);
        GetUpScreen.OnUpScreenClose();
        StartCoroutine(IStageClear());
    }

    #region パネル
    public void OnPanelTop()
    {
        panels[0].LineChange();
    }

    public void OnPanelMiddle()
    {
        panels[1].LineChange();
    }

    public void OnPanelBottom()
    {
        panels[2].LineChange();
    }

    public void OnPanelCheck()
    {
        // Once the code is solved, the check returns at once, so the correct sound and text do not
        // repeat.
        if (Session.GetBoolean("パネル正解", false))
            return;
        // Each panel's Count is compared with the answer at the same index. For example, counts 3,
        // 1, 2 match, while 3, 2, 2 fail at index 1.
        List<int> checkanswers = panels.Select(item => item.Count).ToList();
        bool iscorrect = true;
        // The loop stops at the end of the shorter list.
        for (int i = 0; i < checkanswers.Count && i < answers.Count; i++)
        {
            iscorrect &= checkanswers[i] == answers[i];
        }
        if (iscorrect)
        {
            // On success, CollOff is called on each panel and "パネル正解" is set, which OnTVDownShelf
            // checks before letting the shelf open.
            panels.ForEach((item) => item.CollOff());
            AudioController.Play("正解");
            Session.SetBoolean("パネル正解", true);
            AddToStartCommonTextSend("テンキー正解", 0.02f, false, true, null, null);
        }
        else
        {
            AudioController.Play("不正解");
            AddToStartCommonTextSend("テンキー不正解", 0.02f, false, true, null, null);
        }
    }

    #endregion

    #endregion

}
