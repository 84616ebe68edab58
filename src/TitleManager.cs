/*
 * Runs the title scene. Awake hides the title body and sets the stage-select arrow and collection
 * badge from PlayerPrefs. Start plays the title music, then either starts the opening, if the
 * Session flag is unset, or ends it. OnPageNext advances the opening pages, and PageTweenFinish
 * re-enables the next button. Finishing or skipping fades the opening out, shows the title, then
 * shows either the act package or two banners. Scene buttons hide the escape banner and stamp
 * view, play the tap sound, and fade to their scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class TitleManager : MonoBehaviour
{
    //オープニングの構造体

    [System.Serializable]
    struct Opening
    {
        //オープニング全体
        public GameObject body;

        //オープニング
        public List<GameObject> pages;

        //ボタン
        public List<GameObject> buttons;

        //おしまいラベル
        public List<GameObject> closelabels;
    }

    #region SerializeField

    /// <summary>
    /// パッケージアクト
    /// </summary>
    [SerializeField]
    private ActPackage actpackage;

    /// <summary>
    /// 広告から出たときのバナー
    /// </summary>
    [SerializeField]
    private AdEscapeBaner escape;

    /// <summary>
    /// おすすめアイコン
    /// </summary>
    [SerializeField]
    private GameObject osusume;

    /// <summary>
    /// LINEスタンプのView
    /// </summary>
    [SerializeField]
    private LineStampView stampview;

    /// <summary>
    /// タイトルアニメーター（こどもアニメーション）
    /// </summary>
    [SerializeField]
    private Animator anima;

    /// <summary>
    /// ステージセレクトへ行くときの矢印
    /// </summary>
    [SerializeField]
    private List<GameObject> arrows;

    /// <summary>
    /// タイトルのメインボディー
    /// </summary>
    [SerializeField]
    private GameObject title_body;

    /// <summary>
    /// NEWアイコン
    /// </summary>
    [SerializeField]
    private GameObject notification;

    /// <summary>
    /// オープニング
    /// </summary>
    [SerializeField]
    private Opening opening;
    #endregion

    /// <summary>
    /// オープニングページ数
    /// </summary>
    int op_pagecount = 0;

    /// <summary>
    /// たっぷタップ防止
    /// </summary>
    bool istap;

	/// <summary>
	/// arrows needs at least two entries: index 1 is shown when the stage-2 clear key is 1,
	/// otherwise index 0. notification shows only when the collection key is 1.
	/// </summary>
	void Awake()
    {
        osusume.SetActive(true);

        op_pagecount = 0;

        //タイトルボディーは最初動作不可
        if (title_body.activeSelf)
        {
            title_body.SetActive(false);
        }

        //ステージ2クリア判定でアイコンの変更
        arrows[PlayerPrefs.GetInt("ステージ2_クリア", 0) == 1 ? 1 : 0].SetActive(true);

        //コレクション追加通知
        notification.SetActive(PlayerPrefs.GetInt("コレクション追加", 0) == 1);
    }

	IEnumerator Start ()
    {
        // Music and the opening wait for ScreenShot.IDLShareImg to finish.
        yield return StartCoroutine(ScreenShot.IDLShareImg());
        
        //音楽をタイトル・リザルト音楽に設定する
        AudioController.PlayMusic("タイトル・リザルト");

        //一回以上オープニングを見たかどうか
        if (!Session.GetBoolean("オープニング", false))
        {
            // The Session flag is set before the opening starts, so a later Start that finds it
            // true goes straight to OpeningEnd.
            Session.SetBoolean("オープニング",true);
            OpeningStart();
        }
        else
        {
            OpeningEnd();
        }
    }

    //オープニング
    private void OpeningStart()
    {
        //オープニング1ページ目を表示
        opening.pages[op_pagecount].SetActive(true);

        //オープニング見たら2回目からスキップボタン表示
        if (PlayerPrefs.GetInt("オープニング", 0) == 1)
        {
            // The skip button, buttons[1], appears only when the PlayerPrefs opening flag is
            // already 1. A first viewing sets the flag instead, so skipping becomes possible from
            // the next opening on.
            opening.buttons[1].SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("オープニング", 1);
        }
    }

    //ボタン使用可の通知
    public void PageTweenFinish()
    {
        opening.buttons[0].SetActive(true);
    }

    //次のページへ進む
    public void OnPageNext()
    {
        // With 3 pages, taps move op_pagecount to 1 and then 2, hiding the previous page and
        // showing the next; at 2 the close labels switch. The third tap makes it 3 and ends the
        // opening. The next button stays hidden until PageTweenFinish enables it again.
        AudioController.Play("タップ");

        //ボタン使用不可
        opening.buttons[0].SetActive(false);

        //ページ数取得
        op_pagecount++;

        //ページ数がページ一覧の数より低かったら
        if (op_pagecount < opening.pages.Count)
        {
            //今のページを非表示
            opening.pages[op_pagecount - 1].SetActive(false);

            //次のページを表示
            opening.pages[op_pagecount].SetActive(true);

            //最後のページだったら
            if (op_pagecount == (opening.pages.Count - 1))
            {
                //おしまいラベルを表示
                opening.closelabels[0].SetActive(false);
                opening.closelabels[1].SetActive(true);
            }
        }
        //ページ数が終了数と同等だったら
        else
        {
            OpeningEnd();
        }
    }

    //スキップ
    public void OnSkip()
    {
        // Hiding every opening button first stops further taps from advancing pages while the fade
        // runs.
        AudioController.Play("タップ");

        //ボタンをすべて非表示に
        opening.buttons.ForEach(item => item.SetActive(false));

        //オープニング終了
        StartCoroutine(IOpeningEnd());
    }

    //オープニング終了（他クラスから使用）
    public void OpeningEnd()
    {
        StartCoroutine(IOpeningEnd());
    }

    //オープニング終了処理
    IEnumerator IOpeningEnd()
    {
        //フェード開始
        yield return StartCoroutine(FadeManager.Instance.TransFade(1, () =>
        {
            //オープニング非表示
            opening.body.SetActive(false);

            //タイトル表示
            title_body.SetActive(true);

        }, Color.white));

        //アクトパッケージが有効だったら表示
        if (actpackage.EnableDisplay())
        {
            // This runs after the fade, once opening.body is hidden and title_body is shown. When
            // the package is not displayable, the two banners are requested instead, and only if
            // an AdManager instance exists.
            actpackage.Display();
        }
        //otherwise
        else if (AdManager.Instance != null)
        {
            AdManager.Instance.BannerShow("上段バナー");
            AdManager.Instance.BannerShow("下段バナー");
        }
    }

    //アクトパッケージが閉じられたとき
    public void OnActPackageClose()
    {
        // Closing the act package brings up the escape banner and stamp view; the scene buttons
        // hide both again before leaving.
        AudioController.Play("タップ");

        //アクトパッケージが閉じられたとき
        actpackage.Close();

        //脱出ゲームを広告で出たところから戻ったときのバナーを表示
        escape.Show();

        //LINEスタンプビューを表示
        stampview.Show();
    }

    //タップ音
    public void OnTapSound()
    {
        AudioController.Play("タップ");
    }

    //ゲームスタート用
    public void OnStart()
    {
        //脱出ゲームを広告で出たところから戻ったときのバナーを表示を非表示に
        escape.Hide();

        //LINEスタンプビューを非表示に
        stampview.Hide();

        //タップ音
        OnTapSound();

        //ロード中を表示させる
        NGUIExtention.SetActive(FadeManager.Instance.NowLoadingLabel, true);

        //フェード色を設定
        FadeManager.SetColor(Color.white);

        //ステージ1へ移動
        StartCoroutine(FadeManager.Instance.Darkly("Stage01", 0.25f));
    }

    //ステージセレクトへ移動
    public void OnSelect()
    {
        //脱出ゲームを広告で出たところから戻ったときのバナーを表示を非表示に
        escape.Hide();

        //LINEスタンプビューを非表示に
        stampview.Hide();

        OnTapSound();

        //フェード色を設定
        FadeManager.SetColor(Color.white);

        //ステージセレクトへ
        StartCoroutine(FadeManager.Instance.Darkly("StageSelect", 0.25f));
    }

    //コレクションシーンへ移動
    public void OnCollection()
    {
        //コレクション通知削除
        PlayerPrefs.SetInt("コレクション追加",0);

        //脱出ゲームを広告で出たところから戻ったときのバナーを表示を非表示に
        escape.Hide();

        //LINEスタンプビューを非表示に
        stampview.Hide();

        // The collection badge key is already 0 here, so Awake hides the notification on the next
        // title visit unless the key is set to 1 again.
        OnTapSound();

        //フェード色を設定
        FadeManager.SetColor(Color.white);

        //コレクションシーンへ
        StartCoroutine(FadeManager.Instance.Darkly("Collection",0.25f));
    }

    //レビューURLへ飛ぶ
    public void OnReview()
    {
        Application.OpenURL(PlayerPrefs.GetString("reviewurl"));
    }

    //耳をタップしたとき遊び
    public void Oasobi(GameObject coll)
    {
        // istap blocks a second tap until JumpFinish clears it. The tapped collider is off for
        // that time, so JumpFinish must receive the same object to turn it back on.
        if (istap) return;

        AudioController.Play("タイトルのぼくをタップ");

        //たっぷタップを防止
        istap = true;

        //タップしたオブジェクトのコライダー2Dを非アクティブに
        coll.collider2D.enabled = false;

        //アニメーションをジャンプアニマに
        anima.SetBool("ジャンプ", true);
    }

    //ジャンプ終了
    public void JumpFinish(GameObject coll)
    {
        // The call is ignored unless a jump is in progress, so a stray call cannot re-enable a
        // collider or reset the animator bool.
        if (!istap) return;

        //たっぷタップを防止を解除
        istap = false;

        //タップしたオブジェクトのコライダー2Dをアクティブに
        coll.collider2D.enabled = true;

        //アニメーションをジャンプ通常に
        anima.SetBool("ジャンプ", false);
    }
}
