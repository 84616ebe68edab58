/*
 * Holds a set of BaseUIInfo panels with a close button and a logo label, on a GameObject that also
 * requires a TweenPosition. Init resets the group: it hides the close button and, for each info,
 * calls its Init first and then deactivates it. Every panel therefore starts closed, whatever its
 * Init did.
 */
using UnityEngine;

using UIInfo;

namespace UIInfo
{
    [RequireComponent(typeof(TweenPosition))]
    public class InfoObject : MonoBehaviour
    {
        /// <summary>
        /// ＵＩの情報
        /// </summary>
        [SerializeField]
        BaseUIInfo[] infos;

        /// <summary>
        /// クローズボタン
        /// </summary>
        [SerializeField]
        GameObject close;

        /// <summary>
        /// ロゴ
        /// </summary>
        [SerializeField]
        UILabel logo_label;

        /// <summary>
        /// クローズボタンをアクティブ・非アクティブ
        /// </summary>
        public bool IsCloseButtonActive
        {
            get
            {
                return close.activeSelf;
            }

            set
            {
                close.SetActive(value);
            }
        }

        /// <summary>
        /// ロゴラベルのテキスト
        /// </summary>
        public string LogoLabel
        {
            get
            {
                // Unlike BaseUIInfo.LogoLabel, this has no null check, so logo_label must be
                // assigned before it is read or written.
                return logo_label.text;
            }
            set
            {
                logo_label.text = value;
            }
        }

        /// <summary>
        /// ＵＩの情報たち
        /// </summary>
        public BaseUIInfo[] Infos
        {
            get
            {
                return infos;
            }
        }

        /// <summary>
        /// データソースの初期化処理
        /// </summary>
        public void Init()
        {
            //クローズボタンがアクティブだったら非アクティブに
            if (IsCloseButtonActive)
            {
                IsCloseButtonActive = false;
            }

            //ＵＩの情報たちの展開
            for (int i = 0; i < infos.Length; i++)
            {
                infos[i].Init();

                //アクティブだったら非アクティブに
                if (infos[i].IsActive)
                {
                    infos[i].IsActive = false;
                }
            }
        }
    }
}
