/*
 * Shows a server hint page in the WebViewObject on the same GameObject. Awake initializes the web
 * view and hides the frame; Start derives a top margin from this object's screen position under
 * the camera tagged UICamera; Init(id) loads the hint URL and applies that margin. Show makes the
 * view visible and then runs show_delegate, while Hide runs hide_delegate to completion and then
 * hides the view. IsView is static, so it holds the state last set by any instance.
 */
using UnityEngine;
using System.Collections;
using System;

[RequireComponent(typeof(WebViewObject))]
public class HintWebView : MonoBehaviour
{
    /// <summary>
    /// ヒント表示フレーム
    /// </summary>
    [SerializeField]
    GameObject frame;
    /// <summary>
    /// ヒント表示時に行うデリゲート
    /// </summary>
    public Func<IEnumerator> show_delegate;

    /// <summary>
    /// ヒント表示終了時に行うデリゲート
    /// </summary>
    public Func<IEnumerator> hide_delegate;

    /// <summary>
    /// 結果を取り扱うかどうか
    /// </summary>
    [SerializeField]
    bool isanswer = true;

    /// <summary>
    /// WEBVIEWオブジェクト
    /// </summary>
    WebViewObject webviewobj;

    /// <summary>
    /// Webviewの初期化が実行されたかどうか
    /// </summary>
    bool isinit = false;

    /// <summary>
    /// ビジビリティ切り替えのプロパティ
    /// </summary>
    public bool IsVisibility
    {
        get
        {
            return IsView;
        }

        // IsView is forced back to false when the web view is missing, and the frame follows that
        // corrected value, so a failed show leaves the frame hidden.
        set
        {
            IsView = value;

            //WEBVIEWOBJECTがあったらビジビリティを切り替え
            if (webviewobj != null)
            {
                webviewobj.SetVisibility(value);
            }
            else
            {
                IsView = false;

                Debug.LogWarning("HintWebView---->WebViewObject Err!!");
            }

            //フレームがあったらアクティブ切り替え
            if (frame != null)
            {
                frame.SetActive(IsView);
            }
        }
    }

    /// <summary>
    /// ヒントが表示中かどうか
    /// </summary>
    public static bool IsView { get; private set; }

    void Awake()
    {
        webviewobj = this.gameObject.GetComponent<WebViewObject>();

        //nullじゃなかったら初期化
        if (webviewobj != null)
        {
            webviewobj.Init((string msg) =>
            {
                Debug.Log(string.Format("CallFromJS[{0}]", msg));
            });
        }

        //アクティブオブジェクトをオフに
        if (frame != null)
        {
            frame.SetActive(false);
        }
    }

    //ヒントのウェブビューのデフォルトの上余白
    int top;

    void Start()
    {
        //UIカメラから自身のスクリーン座標を求めて上余白にする
        var uicamera = GameObject.FindGameObjectWithTag("UICamera").camera;
        var screenpos = uicamera.WorldToScreenPoint(transform.position);
        // top is the distance in pixels from the top edge of the screen down to this object. For
        // example, screen height 1920 with y 1700.2 gives ceil(219.8) = 220.
        top = Mathf.CeilToInt(Screen.height - screenpos.y);
    }

    /// <summary>
    /// ヒントページを読み込んでウェブビューを初期化
    /// </summary>
    public void Init(int id)
    {
        //ウェブビューオブジェクトがnullじゃない＆初期化してなかったら
        if (webviewobj != null && isinit == false)
        {
            try
            {
                // The query carries the stage id and on/off flags for ads and answers. For
                // example, id 3 with ads on and isanswer true sends
                // "/hint.php?os=android&stage=3&adenable=adon&answer=on".
                string adstatus = AdManager.IsAd ? "adon" : "adoff";
                string answer = isanswer ? "on" : "off";

                //ロードURL
                webviewobj.LoadURLWithData(ServerExamination.BaseURL + "/hint.php" + "?os=" + "android" + "&stage=" + id + "&adenable=" + adstatus + "&answer=" + answer);

                //ロードできたから初期化成功とみなす
                try
                {
                    // isinit is set before SetMargins, so a margin failure is only logged and
                    // later Init calls still do nothing. A throw from LoadURLWithData leaves
                    // isinit false, so Init can run again.
                    isinit = true;
                    webviewobj.SetMargins(0, top, 0, 0);//ビューのマージンを設定
                }
                catch (Exception ev)
                {
                    string s = "HintWebView---->Init SetMargins Err!!\n" + ev.Message;

                    Debug.LogWarning(s);
                }
            }
            catch (Exception e)
            {
                string s = "HintWebView---->Init LoadURLWithData Err!!\n" + e.Message;

                Debug.LogWarning(s);
            }
        }
    }

    /// <summary>
    /// 表示処理
    /// </summary>
    public void Show()
    {
        IsVisibility = true;

        //表示開始デリゲートがnullじゃかったら
        if (show_delegate != null)
        {
            StartCoroutine(IShowEventStart());//表示開始デリゲートスタート
        }
    }

    /// <summary>
    /// 表示時はそれぞれのゲームマネージャーで設定するため
    /// </summary>
    private IEnumerator IShowEventStart()
    {
        yield return StartCoroutine(show_delegate());
    }

    /// <summary>
    /// 非表示処理
    /// </summary>
    public void Hide()
    {
        StartCoroutine(IHideEventStart());
    }

    /// <summary>
    /// 終了時はデリゲートを設定しない場合があるため、デリゲートの使用如何は問わず
    /// </summary>
    private IEnumerator IHideEventStart()
    {
        //終了時デリゲートがnullじゃなかったら
        if (hide_delegate != null)
        {
            yield return StartCoroutine(hide_delegate());//終了デリゲートスタート
        }

        IsVisibility = false;
    }
}
