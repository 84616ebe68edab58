/*
 * Base for UI panels whose name, visibility and logo live on separate objects. obj carries the
 * name and active state, and logo_label's text and its parent frame back the logo properties.
 * OnMenu toggles obj: it opens the panel when inactive and otherwise hands off to OnMenuClose,
 * then returns the resulting state. Subclasses may override Init, OnMenu and OnMenuClose.
 */
using UnityEngine;

namespace UIInfo
{
    /// <summary>
    /// baseUIのタグを持つオブジェクトの基本クラス
    /// </summary>
    public class BaseUIInfo : MonoBehaviour
    {
        [SerializeField]
        protected GameObject obj;

        /// <summary>
        /// オブジェクトの名称
        /// </summary>
        public string Name
        {
            get
            {
                return obj.name;
            }
            set
            {
                obj.name = value;
            }
        }

        /// <summary>
        /// オブジェクトがアクティブかどうか
        /// </summary>
        public bool IsActive
        {
            get
            {
                return obj.activeSelf;
            }
            set
            {
                obj.SetActive(value);
            }
        }

        /// <summary>
        /// ロゴラベルのテキスト
        /// </summary>
        public string LogoLabel
        {
            // Returns an empty string when no logo label is assigned, so reading works without
            // one.
            get
            {
                return logo_label == null ? string.Empty : logo_label.text;
            }
        }

        /// <summary>
        /// ロゴアニメーションが有効かどうか
        /// </summary>
        public bool LogoAnimation
        {
            get
            {
                return _logoplay;
            }

            // On the first set, the frame defaults to the label's parent and is then cached.
            // Setting true shows the frame only if its animation is not playing. In every other
            // case, including true while the animation plays, the animation is stopped and the
            // frame hidden.
            set
            {
                _logoplay = value;

                //フレームがnullだったらラベルの親を代入
                if (logoframe == null)
                {
                    logoframe = logo_label.transform.parent.gameObject;
                }

                if (logoframe.animation.isPlaying == false && _logoplay)
                {
                    logoframe.SetActive(true);
                }
                else
                {
                    logoframe.animation.Stop();
                    logoframe.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        public virtual void Init()
        {
        }

        /// <summary>
        /// メニューによって実行される自身のメソッド
        /// </summary>
        public virtual bool OnMenu()
        {
            // For example, an inactive panel becomes active and returns true. An active one is
            // closed through OnMenuClose, so any override of it also runs, and returns false
            // unless that override leaves it active.
            if (!IsActive)
            {
                IsActive = true;
            }
            else
            {
                OnMenuClose();
            }

            return IsActive;
        }

        /// <summary>
        /// メニューが閉じられた時に呼ばれる
        /// </summary>
        public virtual void OnMenuClose()
        {
            if (IsActive)
            {
                IsActive = false;
            }
        }

        /// <summary>
        /// ロゴラベル
        /// </summary>
        [SerializeField]
        UILabel logo_label;

        /// <summary>
        /// ロゴアニメーション入れるかどうか
        /// </summary>
        bool _logoplay;

        /// <summary>
        /// ロゴフレーム
        /// </summary>
        GameObject logoframe;
    }
}
