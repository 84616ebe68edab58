/*
 * Drives a text window. SetText is a coroutine that shows the window and waits show_interval, then
 * either types the message one character per send_interval or sets it all at once, waits, clears
 * or keeps the label, and finally runs its callback. SetTextButton is the skip path: it writes the
 * cached message in full and raises IsSendStop. The typing loop checks that flag before each
 * character and ends the coroutine, so on a skip the end-of-message steps and the callback of
 * SetText do not run. In the text, "$" means a one-second pause and "#" is a marker that is never
 * shown.
 */
using UnityEngine;
using System.Collections;

using System;

[System.Serializable]
public class BaseTextSend
{
    [SerializeField]
    protected GameObject textwindow;

    /// <summary>
    /// テキスト欄
    /// </summary>
    [SerializeField]
    protected UILabel text_label;

    /// <summary>
    /// スキップ時に使うためにセットされたテキストを保持する変数
    /// </summary>
    string cache_text = string.Empty;

    /// <summary>
    /// 送りを有効（トークボタンを有効）かどうか
    /// </summary>
    public bool IsSendStop { get; private set; }

    /// <summary>
    /// テキストウィンドウがアクティブかどうか
    /// </summary>
    public bool IsActive
    {
        get
        {
            return textwindow.activeSelf;
        }

        set
        {
            textwindow.SetActive(value);
        }
    }

    public UIFont TextFont
    {
        set
        {
            text_label.bitmapFont = value;
        }
    }

    /// <summary>
    /// テキストウィンドウのテキスト
    /// </summary>
    public string TextLabel
    {
        get { return text_label.text; }
        set { text_label.text = value; }
    }

    /// <summary>
    /// メッセージをセットする処理をスタートコールする
    /// </summary>
    /// <param name="textdata">テキストデータ</param>
    /// <param name="send">送りかどうか</param>
    /// <param name="action">終了時に行いたいアクション</param>
    /// <param name="show_interval">何秒後に表示するか</param>
    /// <param name="delete_interval">何秒後に消えるか</param>
    /// <param name="send_interval">送り時間</param>
    /// <param name="active">消えていいかどうか</param>
    public virtual IEnumerator SetText(
        string textdata,//テキストデータ
        bool send,//送りかどうか
        Action action,//終了アクション
        float show_interval,//何秒後に表示するか
        float delete_interval,//何秒後に消えるか
        float send_interval = .05f,//送り時間
        bool active = false//消えていいかどうか
        )
    {
        //テキストデータが無かったら処理終了
        if (string.IsNullOrEmpty(textdata)) yield break;

        //スキップや遅延途中アクションのために待機時間中キャッシュ
        cache_text = textdata;
        // A skip left over from an earlier message does not stop this one.
        IsSendStop = false;

        //テキストウィンドウが非表示だったら表示
        if (!textwindow.activeSelf)
        {
            // The window is opened before the show_interval wait, so an empty window can appear
            // for that long before typing starts.
            textwindow.SetActive(true);
        }

        //一度待機
        yield return new WaitForSeconds(show_interval);

        //テキストデータの最後の文字を保持
        var last = textdata[textdata.Length - 1].ToString();

        //送り処理
        if (send)
        {
            int i = 0;

            // Typing walks each character index. For example, "AB$C" with send_interval 0.05 shows
            // A, then B, pauses 1 s, then shows C, about 1.15 s in all.
            while (i < textdata.Length)
            {
                #region 送りをスキップした場合
                // SetTextButton sets this flag during typing. It is reset here so the next message
                // is not skipped, and the coroutine ends without clearing the label or running
                // action.
                if (IsSendStop)
                {
                    IsSendStop = false;
                    yield break;
                }
                #endregion

                #region wait
                //待機かどうか
                var wait = textdata[i].ToString() == "$";

                // A "$" adds nothing to the label and pauses one second; a "#" is neither shown
                // nor waited on. Both still advance i.
                if (wait)
                {
                    //Waitを空白に
                    textdata.Replace("$", string.Empty);

                    //１秒待機
                    yield return new WaitForSeconds(1f);
                }
                #endregion

                #region 送り
                //Waitじゃなかったら
                else if (textdata[i].ToString() != "#")
                {
                    //LUBEL表示
                    text_label.text += textdata[i].ToString();

                    //送り時間分待機
                    yield return new WaitForSeconds(send_interval);
                }
                #endregion

                i++;
            }
        }
        //送りじゃなかったら一気にテキストを表示
        else { text_label.text = textdata.Replace("$", string.Empty).Replace("#", string.Empty); }

        //最後の文字が特定の文字じゃなかったら
        if (!last.Equals("#"))
        {
            //指定秒数待つ
            yield return new WaitForSeconds(delete_interval);
        }
        //otherwise
        else
        {
            // When the message ends in "#", a 0.1 s wait replaces delete_interval. For example,
            // "Hello#" waits 0.1 s before the label is cleared.
            yield return new WaitForSeconds(0.1f);
        }

        //テキストがアクティブに設定されてたら表示
        text_label.text = active ? text_label.text : string.Empty;

        //テキストウィンドウ表示
        if (textwindow.activeSelf)
        {
            // With active false, the window is hidden after the label was emptied; with true, both
            // are left as they are.
            textwindow.SetActive(active);
        }

        //メソッドを渡していたら実行
        if (action != null) action();

        yield return null;
    }

    /// <summary>
    /// Skip handler. It shows the cached message with "$" and "#" removed and sets IsSendStop,
    /// which ends a typing SetText at its next character check. If nothing is being typed, the flag
    /// stays set until the next SetText resets it; cache_text is never cleared, so the last message
    /// can be shown again.
    /// </summary>
    public void SetTextButton(Action action)
    {
        //キャッシュがなかったら処理終了
        if (string.IsNullOrEmpty(cache_text)) return;

        //送りを有効に（すでにセリフを送っていたら無効にする）
        IsSendStop = true;

        //キャッシュを表示
        text_label.text = cache_text.Replace("$", string.Empty).Replace("#", string.Empty);

        //渡されてたら最後に実行する
        if (action != null) action();
    }
}
