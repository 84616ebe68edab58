/*
 * Confirmation panel for opening the web view's URL. OnYes plays the tap sound and calls
 * CommonWebView.OnOpenURL once that clip's length has passed, while OnClose hides the web view and
 * the panel. After Yes, isopenurl makes both buttons do nothing until IsActive is set false, which
 * clears the flag.
 */
using UnityEngine;

public class ActAdConfirmation : MonoBehaviour
{
    /// <summary>
    /// 背景
    /// </summary>
    [SerializeField]
    UI2DSprite bg;

    /// <summary>
    /// URLを開いたかどうか
    /// </summary>
    bool isopenurl = false;

    //今いるシーンのゲームマネージャー
    BaseGameManager manager;

    /// <summary>
    /// アクティブかどうか
    /// </summary>
    public bool IsActive
    {
        get
        {
            return gameObject.activeSelf;
        }

        set
        {
            if (!value) isopenurl = false;

            gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// manager is read in Start, so OnClose skips EscapeIconClose if it runs before Start or if no
    /// instance exists.
    /// </summary>
    void Start()
    {
        //マネージャー設定
        manager = BaseGameManager.Instance;
    }

    //実行時に実行される
    public void Init()
    {
        //UIマネージャーサイズで設定
        if (UIManager.Instance != null)
        {
            bg.SetAnchor(UIManager.Instance.gameObject, 0, 0, 0, 0);
        }
    }

    //Yesボタン
    public void OnYes()
    {
        if (isopenurl) return;

        isopenurl = true;

        var tapsound = AudioController.Play("タップ");
        CoroutineCommon.CallWaitForSeconds(tapsound.clipLength, () => 
        {
            CommonWebView.OnOpenURL();
        });
    }

    //Noボタン
    public void OnClose()
    {
        if (isopenurl) return;

        //音楽再生
        AudioController.Play("タップ");

        //イメージ表示しないと明示
        CommonWebView.onimage = false;

        //Webview非表示
        CommonWebView.Hide();

        //エスケープアイコンを表示
        if (manager != null)
        {
            manager.EscapeIconClose();
        }

        //閉じる
        IsActive = false;
    }
}
