/*
 * A collection entry whose unlocked state comes from PlayerPrefs. Init reads the int under
 * "コレクション_" plus the object's name, and only a value of 1 shows the flower frame and hides the
 * lock; a missing key reads as 0, which means locked. IsActive reports the flower's state, and
 * CollOff disables the 2D collider.
 */
using UnityEngine;

public class CollectionButton : MonoBehaviour
{
    /// <summary>
    /// 花びらフォトフレーム
    /// </summary>
    [SerializeField]
    private GameObject flower;

    /// <summary>
    /// ボタンをロックするコンポーネント
    /// </summary>
    [SerializeField]
    private GameObject buttonlock;

    void Start()
    {
        
    }

    public bool IsActive
    {
        get
        {
            return flower.activeSelf;
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        //登録キーに自身の名前を入れる
        string key = "コレクション_" + this.gameObject.name;

        //アクティブかどうかを判定
        SetButtonActive(PlayerPrefs.GetInt(key, 0) == 1);
    }

    /// <summary>
    /// コライダーをオフに
    /// </summary>
    public void CollOff()
    {
        collider2D.enabled = false;
    }

    /// <summary>
    /// アクティブを決める
    /// </summary>
    public void SetButtonActive(bool isactive)
    {
        flower.SetActive(isactive);
        buttonlock.SetActive(!isactive);
    }
}
