/*
 * Wraps a label and its Animation. Setting SendLabel writes the text and plays the animation only
 * when the new text is non-empty and the animation is not already playing.
 */
using UnityEngine;

[System.Serializable]
public class GUITextWindow 
{
    /// <summary>
    /// ＧＵＩテキストウィンドウのアニメーション
    /// </summary>
    [SerializeField]
    Animation anima;

    /// <summary>
    /// ＧＵＩテキストウィンドウ
    /// </summary>
    [SerializeField]
    UILabel send_label;

	public string SendLabel
    {
        get
        {
            return send_label.text;
        }

        set
        {
            send_label.text = value;

            //テキストが入った時だけアニメーション
            if (!string.IsNullOrEmpty(send_label.text) && !anima.isPlaying)
            {
                anima.Play();
            }
        }
    }
}
