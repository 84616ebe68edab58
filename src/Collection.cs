/*
 * Runs a collection screen. Awake maps the child pages by name to their TweenPosition and gathers
 * the CollectionButtons; Start initializes those buttons from saved state and fades in. Tapping a
 * button opens the page named after it with a forward tween, and OnBack plays that tween in
 * reverse. PageTweenFinish must be called once after each forward and each reverse tween. OnTitle
 * and OnSelect disable every collider before fading to another scene.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class Collection : MonoBehaviour
{
    #region SerializeField

    /// <summary>
    /// ボタンたち
    /// </summary>
    [SerializeField]
    private Transform button;

    /// <summary>
    /// ページたち
    /// </summary>
    [SerializeField]
    private Transform page;

    /// <summary>
    /// ページの背景
    /// </summary>
    [SerializeField]
    private GameObject page_bgcoll;

    /// <summary>
    /// Uiボタンたち
    /// </summary>
    [SerializeField]
    private List<GameObject> uibuttons;


    /// <summary>
    /// 戻るボタン
    /// </summary>
    [SerializeField]
    private GameObject backbutton;
    #endregion

    #region private
    /// <summary>
    /// ボタンリスト
    /// </summary>
    private List<CollectionButton> buttons = new List<CollectionButton>();

    /// <summary>
    /// ページ群
    /// </summary>
    private Dictionary<string, TweenPosition> pages = new Dictionary<string, TweenPosition>();

    /// <summary>
    /// ページ名
    /// </summary>
    private string pagename;

    /// <summary>
    /// ページが閉じたかどうか
    /// </summary>
    private bool isfhinish;
    #endregion

    /// <summary>
    /// Page names must be unique among the children of page, because ToDictionary throws on a
    /// duplicate key. OrderBy only orders the enumeration, not later lookups.
    /// </summary>
    void Awake()
    {
        //ページをDictionaryにして番号でソートして格納
        pages = page.Cast<Transform>().OrderBy(t => t.name).ToDictionary(obj => obj.name, obj => obj.GetComponent<TweenPosition>()); 
        //ボタンを入れる
        buttons = button.GetComponentsInChildren<CollectionButton>().ToList();

        //ページ背景コンポーネントは最初非表示
        if (page_bgcoll.activeSelf)
        {
            page_bgcoll.SetActive(false);
        }
    }

    IEnumerator Start()
    {
        //初期化
        buttons.ForEach(item => item.Init());

        //フェードイン
        yield return StartCoroutine(FadeManager.Instance.Brightly(.5f));
    }

    /// <summary>
    /// ボタンタップで実行するプログラム
    /// </summary>
    public void OnButton(string objname)
    {
        // The page key is the button's object name followed by "の思い出". A name with no matching
        // page throws KeyNotFoundException at the lookup.
        AudioController.Play("タップ");

        //ページ背景コンポーネントを表示
        page_bgcoll.SetActive(true);

        //ページ名の決定
        pagename = objname + "の思い出";

        //ページのアクティブ化
        pages[pagename].SetActive(true);

        //進行
        pages[pagename].PlayForward();
    }

    /// <summary>
    /// 戻るボタンを押したとき
    /// </summary>
    public void OnBack()
    {
        AudioController.Play("タップ");

        backbutton.SetActive(false);
        pages[pagename].PlayReverse();
    }

    /// <summary>
    /// ページのトゥイーンが終了した時に行うメソッド
    /// </summary>
    public void PageTweenFinish()
    {
        // isfhinish starts false, so the first finish after opening shows the back button. The
        // next finish, after OnBack's reverse tween, hides the background and the page, and the
        // toggle at the end keeps that alternation.
        if (isfhinish)
        {
            page_bgcoll.SetActive(false);
            pages[pagename].SetActive(false);
        }
        else
        {
            backbutton.SetActive(true);
        }



        isfhinish = !isfhinish;
    }

    /// <summary>
    /// タイトルに戻るボタンを押したとき
    /// </summary>
    public void OnTitle()
    {
        AudioController.Play("タップ");

        // Colliders are turned off so no further taps land while the fade runs.
        uibuttons.ForEach(item => item.collider2D.enabled = false);
        buttons.ForEach(item => item.CollOff());

        StartCoroutine(FadeManager.Instance.Darkly("Title", 0.25f));
    }

    /// <summary>
    /// ステージセレクトへ移動
    /// </summary>
    public void OnSelect()
    {
        AudioController.Play("タップ");

        uibuttons.ForEach(item => item.collider2D.enabled = false);
        buttons.ForEach(item => item.CollOff());

        StartCoroutine(FadeManager.Instance.Darkly("StageSelect", 0.25f));
    }
}
