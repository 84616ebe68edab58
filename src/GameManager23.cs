/*
 * Runs a living-room stage in which a picture stand is taken from a kitchen shelf, opened by
 * turning three tabs and filled with the photo to clear. Init grants the photo item and caches
 * four stand views and three tab transforms. The greengrocer's first-tap text grants the toothpick
 * and shows window_food. The toothpick clears the dust ("ホコリとった"), after which the key opens the
 * shelf ("鍵使った"). Each tab tap ORs one hex digit into tabflag and rotates that tab.
 * OnUpPictureStand reads which view is active, turns front to back, opens the stand once all tabs
 * are set, and otherwise consumes the photo and stand to clear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ゲーム23.
/// </summary>
public class GameManager23 : BaseGameManager
{
    // 写真立て
    [SerializeField]
    GameObject picture_stand;
    /// <summary>
    /// window_food is shown or hidden only through the IsWindowFood setter.
    /// </summary>
    [SerializeField]
    GameObject window_food;

    // 写真立て画面管理
    List<GameObject> picture_stands = new List<GameObject>();

    // スタンドタブ
    List<Transform> standtabs = new List<Transform>();

    // スタンドタブ角度
    List<float> standtab_rotes = new List<float>() { 100.0f, -84.0f, -174.0f };

    // スタンドタブのビット処理
    int tabflag = 0;
    /// <summary>
    /// The tabs set hex digits 0x001, 0x010 and 0x100; all three ORed together give 0x111 (273).
    /// The tap order doesn't matter, and repeated taps leave the value unchanged.
    /// </summary>
    int alltab_open = 0x111;

    [ContextMenu("Cache")]
    private new void Cache()
    {
        base.Cache();
    }

    protected override IEnumerator Init()
    {
        // ステージ地帯設置
        GetStageGroup.SetLocation("自宅");
        GetStageGroup.ActiveStage("居間");

        // ウィンドウを閉じておく
        window.Init(TweenWindow.State.Close);

        // 写真取得
        GetItem.OnItemGetTwoString("アイテム(写真)", "Picture", false);

        // Up画面取得
        picture_stands.Add(UpScreenGroup.GetUpObject("PictureStandFront"));
        // Index order matters: 0 front, 1 back, 2 closed, 3 open. OnUpPictureStand checks 0 and 2
        // and runs ActiveChange 0→1 and 2→3.
        picture_stands.Add(UpScreenGroup.GetUpObject("PictureStandBack"));
        picture_stands.Add(UpScreenGroup.GetUpObject("PictureStandClose"));
        picture_stands.Add(UpScreenGroup.GetUpObject("PictureStandOpen"));

        // 開閉スタンドタブ
        for (int i = 1; i <= 3; i++)
        {
            // standtabs[k] is StandTab(k+1) and pairs with standtab_rotes[k] in TabChange.
            standtabs.Add(UpScreenGroup.GetUpObject("StandTab" + i).transform);
        }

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
            Singleton<AdManager>.Instance.BannerShow("上段バナー");
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
        }
        // アイコン実装
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.IconShow();
        }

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
        AudioController.Play("アップ");

        List<TextData.Data.Content.Line> data = GetStageText.GetText("ステージクリア");
        yield return AddToStartStageTextSend(data, "ステージクリア");
        // クリアに移行する
        GetStageClear.EventStart();
    }

    /// <summary>
    /// アップ画像.
    /// </summary>
    /// <param name="itembox">Itembox.</param>
    public override void ItemUpScreen(ItemBox itembox)
    {
        base.ItemUpScreen(itembox);

        // "写真立て" is tested before "写真" because any name containing the first also contains the
        // second.
        if (itembox.ItemName.Contains("鍵"))
        {
            AddToStartStageTextSend("Key", "鍵アップ");
        }
        else if (itembox.ItemName.Contains("爪楊枝"))
        {
            AddToStartStageTextSend("Pick", "爪楊枝アップ");
        }
        else if (itembox.ItemName.Contains("写真立て"))
        {
            AddToStartStageTextSend("PictureStand", "写真立てアップ");
        }
        else if (itembox.ItemName.Contains("写真"))
        {
            AddToStartStageTextSend("Picture", "写真アップ");
        }
    }

    public override void OnKitchenShelf(SpriteRenderer sprite)
    {
        // 鍵使う前
        if (!Session.GetBoolean("鍵使った"))
        {
            // The shelf needs the toothpick first to clear the dust, then the key; using the
            // toothpick returns early so one tap does only one step. The dusty-shelf text shows
            // only while the dust is still there.
            if (!Session.GetBoolean("アイテム(爪楊枝)"))
            {
                if (!Session.GetBoolean("ホコリとった"))
                {
                    AudioController.Play("アップ");
                    AddToStartStageTextSend("ホコリ取る前の棚");
                }
            }
            else
            {
                Session.SetBoolean("ホコリとった", true);
                // アイテム消費。
                GetItem.ItemUsed("アイテム(爪楊枝)");

                AudioController.Play("アップ");
                AddToStartStageTextSend("鍵穴に爪楊枝を使う");
                return;
            }

            // The key branch is reached only when no toothpick is held. While dust remains it
            // shows a hint. Once the dust is gone it sets 鍵使った, consumes the key and shows the
            // common correct text.
            if (Session.GetBoolean("アイテム(鍵)"))
            {
                if (!Session.GetBoolean("ホコリとった"))
                {
                    AudioController.Play("アップ");
                    AddToStartStageTextSend("ホコリ詰まってる鍵穴に鍵を使う");
                }
                else
                {
                    Session.SetBoolean("鍵使った", true);
                    // アイテム消費。
                    GetItem.ItemUsed("アイテム(鍵)");

                    AudioController.Play("アップ");
                    AddToStartCommonTextSend("テンキー正解");
                }
            }
        }
        else
        {
            // After unlocking, the base handles the shelf, and the stand follows the sprite's
            // enabled state, appearing and hiding with it until 写真立てゲット is set.
            base.OnKitchenShelf(sprite);

            // 写真立て取得していない場合表示
            if(!Session.GetBoolean("写真立てゲット"))
            {
                picture_stand.SetActive(sprite.enabled);
            }
        }
    }

    /// <summary>
    /// 八百屋テキスト
    /// </summary>
    public override void OnTextYaoya()
    {
        // 決定音再生
        AudioController.Play("タイトルのぼくをタップ");

        if (!Session.GetBoolean("八百屋のおじさんタップ１回目"))
        {
            Session.SetBoolean("八百屋のおじさんタップ１回目", true);
            List<TextData.Data.Content.Line> _text = GetStageText.GetText("八百屋のおじさんタップ１回目");

            _text[0].LinestartAction = () =>
            {
                GetUpScreen.OnUpScreenName("Apple", true);
            };

            _text[2].IsLine = true;
            _text[3].LinestartAction = () =>
            {
                Session.SetBoolean("りんご食べた", true);
                IsWindowFood = true;
                GetItem.OnItemGetTwoString("アイテム(爪楊枝)", "Pick", false);
                GetUpScreen.SelectUpScreenClose(string.Empty);
                GetUpScreen.OnUpScreenName("Pick", false);
            };
            AddToStartStageTextSend(_text, "八百屋のおじさんタップ１回目");
        }
        else
        {
            AddToStartStageTextSend("八百屋のおじさんタップ２回目以降");
        }
    }

    #region お母ちゃん

    public override void OnTextOkatyan()
    {
        // 決定音再生
        AudioController.Play("タイトルのぼくをタップ");

        // Random.Range with int bounds excludes the upper bound, so the suffix is 1, 2 or 3.
        string _text = "お母ちゃんタップ共通" + Random.Range(1, 4);
        AddToStartStageTextSend(_text);
    }

    #endregion

    #region アイテム

    /// <summary>
    /// obj is the tapped key in the scene, hidden once the key is taken.
    /// </summary>
    public void OnKey(GameObject obj)
    {

        // 鍵を消す
        obj.SetActive(false);

        // 鍵入手
        GetItem.OnItemGetTwoString("アイテム(鍵)", "Key", true);

        // 鍵画面出す
        GetUpScreen.OnUpScreenName("Key", false);

        // 「鍵入手。」
        AddToStartStageTextSend("Key", "鍵アップ");
    }

    /// <summary>
    /// Setting 写真立てゲット first stops OnKitchenShelf from showing the stand again.
    /// </summary>
    public void OnPictureStand()
    {
        // 写真立て取得済み。
        Session.SetBoolean("写真立てゲット", true);

        // 写真立て消す
        picture_stand.SetActive(false);

        // 写真立て入手
        GetItem.OnItemGetTwoString("アイテム(写真立て)", "PictureStand", true);

        // アップ画面用意
        GetUpScreen.OnUpScreenName("PictureStand", false);

        // 「写真立て入手。」
        AddToStartStageTextSend("PictureStand", "写真立てアップ");
    }

    public void OnUpPictureStand()
    {
        // 前面
        if (picture_stands[0].activeSelf)
        {
            // 画像切り替え
            ActiveChange(picture_stands[0], picture_stands[1]);
        }
        // 開閉画面
        else if (picture_stands[2].activeSelf)
        {
            // すべてのタブを開いていれば
            if( tabflag == alltab_open )
            {
                ActiveChange(picture_stands[2], picture_stands[3]);
            }
        }
        // 前面前
        else if (Session.GetBoolean("アイテム(写真)"))
        {
            // アイテム消費。
            GetItem.ItemUsed(
                "アイテム(写真)",
                "アイテム(写真立て)");


            // Up画面クローズ。
            GetUpScreen.SelectUpScreenClose(string.Empty);

            // アイテム表示
            GetUpScreen.OnUpScreenName("PhotinStand", true);

            // The clear coroutine plays a sound, waits on the clear text, then starts the clear
            // event.
            StartCoroutine(IStageClear());
        }
    }

    #endregion

    #region 開閉タブ

    /// <summary>
    /// A write-only property: assigning true or false shows or hides window_food.
    /// </summary>
    public bool IsWindowFood
    {
        set{ window_food.SetActive(value); }
    }

    public void OnStandTab1()
    {
        // Each tab ORs in its own hex digit; alltab_open is the value with all three set.
        tabflag |= 0x001;
        TabChange(0);
    }
    public void OnStandTab2()
    {
        tabflag |= 0x010;
        TabChange(1);
    }
    public void OnStandTab3()
    {
        tabflag |= 0x100;
        TabChange(2);
    }
    private void TabChange(int tabid)
    {
        // Sets an absolute z rotation from standtab_rotes, so tab 1 goes to 100°, tab 2 to -84°
        // and tab 3 to -174°, and repeating a tap changes nothing.
        standtabs[tabid].localRotation = Quaternion.Euler(0, 0, standtab_rotes[tabid]);
    }
    #endregion
}
