/*
 * Runs a living-room stage in which a typed answer unlocks the armoire, a camera and film are
 * collected and combined, and giving the loaded camera to the mother plays the clear sequence.
 * Init caches the closed and open book views, the film object, the text input and the answer
 * decoration. OnAnswerOK sets "解錠", which UpArmoire checks before deferring to the base behaviour.
 * ItemSynthesis sets "フィルム入れた", which OnTextOkatyan needs together with the camera before it
 * starts IStageClear. The clear sequence uses two white fades, moves the stage to the mother's
 * room, shows the Picture up screen and then starts the clear event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ゲーム22.
/// </summary>
public class GameManager22 : BaseGameManager
{
    // 画面管理
    List<GameObject> books = new List<GameObject>();

    // フィルムの空箱
    GameObject film;

    // 答え入力欄。
    UIInput ui_input;

    // 答えチェック
    DecoAnswer deco;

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

        // Up画面取得
        books.Add(UpScreenGroup.GetUpObject("BookClose"));
        // books[0] is the closed book and books[1] the open one; OnBook and OnBookOpen rely on
        // this order.
        books.Add(UpScreenGroup.GetUpObject("BookOpen"));
        // フィルムの空箱
        film = UpScreenGroup.GetUpObject("InFilm");
        // The film object is made active at setup; OnFilm hides it once the film is taken.
        film.SetActive(true);

        // 答えチェック
        ui_input = UpScreenGroup.GetUpObject("LockPanelInput").GetComponent<UIInput>();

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
            Singleton<AdManager>.Instance.BannerShow("上段バナー");
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
        }
        // アイコン実装
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.IconShow();
        }

        // The opening text is started, not yielded on, so IFade ends without waiting for it.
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
        // タッチ可能にする
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);

        List<TextData.Data.Content.Line> data = GetStageText.GetText("ステージクリア");
        yield return AddToStartStageTextSend(data, "ステージクリア");

        // The loading animation is switched off for the two fades below and switched back on after
        // the second.
        GetFade.IsLodingAnima = false;

        // フェード
        yield return StartCoroutine(GetFade.TransFade
            (0.5f, 
                () => 
                { 
                    // This callback, handed to the first white fade (0.5 and 0.5), closes every up
                    // screen and moves the stage to the mother's room.
                    GetUpScreen.AllUpScreenClose();
                    GetStageGroup.SetLocation("自宅");
                    GetStageGroup.ActiveStage("おかあちゃんの部屋");
                }, 
            Color.white, 0.5f));
        yield return new WaitForSeconds(0.5f);

        // 「写真を撮る」
        yield return AddToStartStageTextSend("写真を撮る", 0.02f, true);
        // The toolbar call is repeated after the photo-taking text, before the short pause and the
        // camera sound.
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        yield return new WaitForSeconds(0.25f);

        // カメラ音
        AudioController.Play("撮影");

        // フェード２回目
        yield return StartCoroutine(GetFade.TransFade
            (0.1f,
                () =>
                {
                    // The second, shorter fade (0.1 and 0.2) brings up the Picture up screen.
                    GetUpScreen.OnUpScreenName("Picture", false);
                },
            Color.white, 0.2f));
        GetFade.IsLodingAnima = true;

        // 写真の方に戻す
        yield return new WaitForSeconds(0.5f);

        // The clear event starts only after this photo text has been yielded on.
        yield return AddToStartStageTextSend("写真アップ", 0.02f, true);

        // クリアに移行する
        GetStageClear.EventStart();
    }

    public override void ItemUpScreen(ItemBox itembox)
    {
        base.ItemUpScreen(itembox);

        if (itembox.ItemName.Contains("カメラ"))
        {
            AddToStartStageTextSend("Camera", "カメラアップ");
        }
        else if (itembox.ItemName.Contains("フィルム"))
        {
            AddToStartStageTextSend("Film", "フィルムアップ");
        }
    }

    public override void UpArmoire()
    {
        // 解除前
        if (!Session.GetBoolean("解錠"))
        {
            // Until the answer is accepted, the armoire shows the LockPanel input; afterwards the
            // base armoire behaviour runs.
            GetUpScreen.OnUpScreenName("LockPanel", true);
            // 「テンキーがかかっている」
            AddToStartCommonTextSend("LockPanel", "テンキーアップ");
        }
        else
        {
            base.UpArmoire();
        }
    }

    public override void OnTextOkatyan()
    {
        // 決定音再生
        AudioController.Play("タイトルのぼくをタップ");

        // カメラ持っているかどうか
        if (!Session.GetBoolean("アイテム(カメラ)"))
        {
            // Without the camera only a plain line is shown. With the camera but no film, a hint
            // line is shown. Only with both is the camera consumed and the clear started.
            AddToStartStageTextSend("お母ちゃんタップ");
        }
        else
        {
            // フィルムが入っていなかったら
            if (!Session.GetBoolean("フィルム入れた"))
            {
                AddToStartStageTextSend("フィルム入れずにカメラをお母ちゃんに渡す");
            }
            else
            {
                // アイテム消費
                GetItem.ItemUsed("アイテム(カメラ)");

                // ステージクリア
                StartCoroutine(IStageClear());
            }
        }
    }

    public void OnBook()
    {
        GetUpScreen.OnUpScreenName("Book", true);

        // The text depends on which book view is active: the closed book gives 絵本アップ, otherwise
        // the opened-trick text.
        string _text = books[0].activeSelf ? "絵本アップ" : "絵本のしかけ開く";
        AddToStartStageTextSend("Book", _text);
    }

    public void OnBookOpen()
    {
        AudioController.Play("アップ");

        // 本開く
        ActiveChange(books[0], books[1]);

        AddToStartStageTextSend("Book", "絵本のしかけ開く");
    }

    /// <summary>
    /// obj is the tapped scene object, hidden once the camera is taken.
    /// </summary>
    public void OnCamera(GameObject obj)
    {

        // カメラを消す
        obj.SetActive(false);

        // カメラ入手
        GetItem.OnItemGetTwoString("アイテム(カメラ)", "Camera", true);

        // カメラ画面出す
        GetUpScreen.OnUpScreenName("Camera", false);

        AddToStartStageTextSend("Camera", "カメラアップ");
    }

    public void OnFilm()
    {
        // フィルムを消す
        film.SetActive(false);

        // フィルム入手
        GetItem.OnItemGetTwoString("アイテム(フィルム)", "Film", true);

        // フィルム画面出す
        GetUpScreen.OnUpScreenName("Film", false);

        AddToStartStageTextSend("Film", "フィルムアップ");
    }

    public void ItemSynthesis()
    {
        // カメラかフィルムを持っていたら
        if (Session.GetBoolean("アイテム(カメラ)") || Session.GetBoolean("アイテム(フィルム)"))
        {
            Session.SetBoolean("フィルム入れた", true);

            // アイテム消費
            GetItem.ItemUsed("アイテム(フィルム)");

            // Up画面クローズ。
            GetUpScreen.SelectUpScreenClose(string.Empty);
            // アイテム表示
            GetUpScreen.OnUpScreenName("Camera", false);

            AddToStartStageTextSend("フィルム入れる");
        }
    }

    public void OnAnswerOK()
    {
        // Once solved, further submissions do nothing.
        if (Session.GetBoolean("解錠")) return;

        // 答え合わせ
        bool _isok = MyExtention.MultipleContains(ui_input.value, "カッター", "かったー");

        // 丸付け
        deco.Play(_isok);

        // _isok comes from MultipleContains on the typed value with the katakana and the hiragana
        // form of the same word.
        if (_isok)
        {
            // Disabling the input's collider stops further typing, and the flag switches UpArmoire
            // to the base behaviour.
            ui_input.collider2D.enabled = false;
            Session.SetBoolean("解錠", true);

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
