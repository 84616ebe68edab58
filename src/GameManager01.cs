/*
 * Runs the opening stage: the player starts at "自宅" with "居間" active and the window open, and a
 * tutorial prompt appears during the fade-in. Tapping the prompt hands off to the menu tutorial,
 * and TutorialFinish then starts the stage-opening text. Stage moves trigger one-shot location
 * texts guarded by Session flags, and OnOkatyanWindow ends the stage through IStageClear.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ゲームマネージャ
/// </summary>
public class GameManager01 : BaseGameManager
{
    #region フィールド
    [SerializeField]
    GameObject tutorial_start;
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
        window.Init(TweenWindow.State.Open);
        yield return null;
    }

    protected override IEnumerator IFade()
    {
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);    //全て非アクティブ
        GetStageGroup.IsObjColl = true;
        // The tutorial prompt is enabled here and stays up until OnTutorialStart hides it.
        tutorial_start.SetActive(true);
        yield return StartCoroutine(base.IFade());
        if(AdManager.Instance!=null)
        {
            AdManager.Instance.BannerShow("上段バナー");
            AdManager.Instance.BannerShow("下段バナー");
        }
        // The ad icon stays hidden for the tutorial, and TutorialFinish shows it again.
        if (AdManager.Instance != null)
            AdManager.Instance.IconHide();
    }

    IEnumerator IEventStrat()
    {
        yield return StartCoroutine(GetStageTextSend("ステージ開始イベント", 0.02f, true, true, null, null));
    }

    IEnumerator IStageClear()
    {
        yield return StartCoroutine(GetStageTextSend("ステージクリア", 0.02f, true, true, null, null));
        GetStageClear.EventStart();
    }

    protected override void SetText()
    {
    }

    /// <summary>
    /// ステージの移動が完了したときに呼ばれるようにして、時間と場所による判定が可能になった。
    /// </summary>
    public override void OnStageMoveed()
    {
        base.OnStageMoveed();
        // Each location text plays only once, because the Session flag is set before the text
        // starts. Later moves into a location whose name contains the same substring skip it. Only
        // one branch runs per move, checked in this order.
        if(GetStageGroup.Location.Contains("玄関") && !Session.GetBoolean("玄関についたとき", false))
        {
            Session.SetBoolean("玄関についたとき", true);
            StartCoroutine(GetStageTextSend("玄関についたとき", 0.02f, true, true, null, null));
        }
        else if(GetStageGroup.Location.Contains("おかあちゃん") && !Session.GetBoolean("おかあちゃんの部屋についたとき", false))
        {
            Session.SetBoolean("おかあちゃんの部屋についたとき", true);
            StartCoroutine(GetStageTextSend("おかあちゃんの部屋についたとき", 0.02f, true, true, null, null));
        }
    }

    public void OnTutorialStart()
    {
        tutorial_start.SetActive(false);
        GetUI.GetMenu.OnTutorial();
    }

    public override void TutorialFinish()
    {
        if (AdManager.Instance != null)
            AdManager.Instance.IconShow();
        StartCoroutine(IEventStrat());
    }

    public override void OnOkatyanWindow(TweenPosition obj)
    {
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        // The collider is disabled before the base handling, so the same object cannot start a
        // second clear sequence.
        obj.collider2D.enabled = false;

        base.OnOkatyanWindow(obj);

        StartCoroutine(IStageClear());
    }
}
