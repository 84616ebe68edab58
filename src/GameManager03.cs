/*
 * Runs the cleaning stage in "居間": the player takes the chair, places it, then reaches the cloth
 * and wipes three dirt spots. Init caches the chair objects and the two cloth up-screen objects.
 * For each spot "ゴミ1" to "ゴミ3" it also caches a SpriteRenderer, plus a swipe counter and a flag at
 * the same index. A drag start on a spot sets its flag. The release wipes the first flagged spot,
 * fading it by a third each time and hiding it after the third wipe. When no spot is left active,
 * IStageClear runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ゲームマネージャ
/// </summary>
public class GameManager03 : BaseGameManager
{
    #region オブジェクト保持用
    GameObject living_chair;
    GameObject living_chairset;
    List<GameObject> cloths = new List<GameObject>();
    List<bool> dustflags = new List<bool>();
    List<SpriteRenderer> dusts = new List<SpriteRenderer>();
    List<int> swipecounts = new List<int>();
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
        living_chair = StageGroup.GetStageObject("居間の椅子");
        living_chairset = StageGroup.GetStageObject("居間の椅子を置く場所");
        cloths.Add(UpScreenGroup.GetUpObject("DustCloth"));
        cloths.Add(UpScreenGroup.GetUpObject("DecoDustCloth"));
        cloths.ForEach((cloth) =>  cloth.SetActive(true) );     //常時描画するようにする
        // The three lists are filled together, so dusts[i], swipecounts[i] and dustflags[i]
        // describe the same spot, with i one less than the number in its name.
        for (int i = 1; i <= 3; i++)
        {
            string dusttag = PublicMethod.StringBuild("ゴミ", i);
            dusts.Add(StageGroup.GetStageObject(dusttag).GetComponent<SpriteRenderer>());
            swipecounts.Add(0);
            dustflags.Add(false);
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
        AudioController.Play("アップ");
        yield return AddToStartStageTextSend("ステージクリア", 0.02f, true, true, null, null);
        GetStageClear.EventStart();
    }

    #region アイテム
    public override void ItemUpScreen(ItemBox itembox)
    {
        base.ItemUpScreen(itembox);
        if(itembox.ItemName.Contains("椅子"))
        {
            AddToStartStageTextSend("Chair", "椅子アップ", 0.02f, false, true, null, null);
        }
        else if(itembox.ItemName.Contains("雑巾"))
        {
            AddToStartStageTextSend("DustCloth", "ぞうきんのアップ", 0.02f, false, true, null, null);
        }
    }
    #endregion

    #region オブジェクトクリック時
    public void OnChair(GameObject obj)
    {
        obj.SetActive(false);
        GetItem.OnItemGetTwoString("アイテム(椅子)", "Chair", true);
        AddToStartStageTextSend("Chair", "椅子アップ", 0.02f, false, true, null, null);
        GetUpScreen.OnUpScreenName("Chair", false);
    }

    /// <summary>
    /// Placing the chair needs the chair item. It swaps the empty placeholder for the placed chair
    /// and sets "椅子使用", which OnDustCloth also accepts.
    /// </summary>
    public void OnChairSet()
    {
        if(Session.GetBoolean("アイテム(椅子)", false))
        {
            GetItem.ItemUsed("アイテム(椅子)");
            living_chairset.SetActive(false);
            living_chair.SetActive(true);
            Session.SetBoolean("椅子使用", true);
        }
        else
        {
            input.TapEffect();
        }
    }

    public void OnDustCloth()
    {
        // The cloth can be taken while the chair item is held or after the chair has been placed.
        // Either way the chair ends up placed, and the cloth item is granted with its up-screen.
        if(Session.GetBoolean("アイテム(椅子)", false) || Session.GetBoolean("椅子使用", false))
        {
            living_chairset.SetActive(false);
            living_chair.SetActive(true);
            GetItem.ItemUsed("アイテム(椅子)");
            cloths[0].SetActive(false);
            GetItem.OnItemGetTwoString("アイテム(雑巾)", "DustCloth", true);
            AddToStartStageTextSend("DustCloth", "ぞうきんのアップ", 0.02f, false, true, null, null);
            GetUpScreen.OnUpScreenName("DustCloth", true);
        }
        else
        {
            AudioController.Play("アップ");
            AddToStartStageTextSend("椅子置く前の雑巾タップ", 0.02f, false, true, null, null);
        }
    }

    public void OnDustPointText()
    {
        // Once the cloth is held, this hint is skipped and the spot is handled by the drag methods
        // instead.
        if(Session.GetBoolean("アイテム(雑巾)"))
        {
            return;
        }
        AudioController.Play("アップ");
        AddToStartStageTextSend("汚れている場所タップ", 0.02f, false, true, null, null);
    }

    public void OnDustDragStart(string objname)
    {
        
        if (!Session.GetBoolean("アイテム(雑巾)"))
        {
            return;
        }
        int index = 0;
        // The spot number comes from removing "ゴミ" from the name; for example "ゴミ2" gives 2, which
        // becomes index 1 below.
        int.TryParse(objname.Replace("ゴミ", string.Empty), out index);
        index--;        //ゴミはゴミ１始まりなので、リストだと0から
        // A spot that is already flagged stays flagged. Its flag is cleared only when
        // OnDustDragRelease wipes that spot.
        if(dustflags[index])
        {
            return;
        }
        dustflags[index] = true;
    }

    /// <summary>
    /// The first flagged spot is the one that gets wiped. If none is flagged, nothing is wiped.
    /// </summary>
    public void OnDustDragRelease()
    {
        int index = -1;
        for (int i = 0; i < dustflags.Count; i++)
        {
            if (dustflags[i])
            {
                index = i;
                break;
            }
        }
        // Nothing happens when no spot is flagged or when the first flagged spot is already
        // hidden, and in that case its flag is left set.
        if (index < 0 || !dusts[index].gameObject.activeSelf)
            return;
        dustflags[index] = false;
        swipecounts[index]++;
        // Alpha falls linearly with the count: one wipe gives about 0.67, two give about 0.33, and
        // three give 0, at which point the spot is also deactivated.
        float alpha = Mathf.Lerp(1, 0, (float)swipecounts[index] / 3);
        dusts[index].SetColor(alpha);
        if(swipecounts[index]>=3)
            dusts[index].SetActive(false);
        
        //クリア判定
        bool isdustleft = false;
        // The stage is clear once every spot's GameObject is inactive. The OR keeps isdustleft
        // true if even one spot remains.
        for (int i = 0; i < dusts.Count; i++)
        {
            isdustleft |= dusts[i].gameObject.activeSelf;
        }

        if(!isdustleft)
        {
            StartCoroutine(IStageClear());
        }

    }

    #endregion

}
