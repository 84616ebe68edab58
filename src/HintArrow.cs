/*
 * Moves a hint arrow between preset anchor points by reparenting it and zeroing its local position
 * and rotation. The arrow is hidden in Awake. SetPoint(int) shows it at a given index, while the
 * coroutine SetPoint steps through the points in order using count and stops once every point has
 * been used. IHintArrowInActive hides the arrow one frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintArrow : MonoBehaviour
{
    /// <summary>
    /// ヒント矢印スプライト
    /// </summary>
    [SerializeField]
    Transform hintarrow;

    /// <summary>
    /// ヒント矢印ポイント達
    /// </summary>
    [SerializeField]
    Transform[] hintarrow_point;

    int count = 0;

    /// <summary>
    /// maxpoint is the last valid index: 3 points give 2. An empty array gives -1, so the counting
    /// SetPoint does nothing.
    /// </summary>
    int maxpoint = 0;

    /// <summary>
    /// キャッシュゲームオブジェクト
    /// ※結構重いGetComponent消し
    /// </summary>
    private GameObject cachegameobj;

    /// <summary>
    /// ヒント矢印
    /// </summary>
    public UISprite ArrowSprite
    {
        get; private set;
    }

    /// <summary>
    /// ヒント矢印の表示切替
    /// </summary>
    public bool IsArrowActive
    {
        get
        {
            return cachegameobj.activeSelf;
        }

        set
        {
            cachegameobj.SetActive(value);
        }
    }

    void Awake()
    {
        cachegameobj = hintarrow.gameObject;

        //非アクティブに
        IsArrowActive = false;

        //初期化
        ArrowSprite = hintarrow.GetComponent<UISprite>();

        //ポイントの数
        maxpoint = hintarrow_point.Length - 1;
    }

	void Start ()
    {
    }

    /// <summary>
    /// セット処理
    /// </summary>
    public IEnumerator SetPoint()
    {
        if (count <= maxpoint)
        {
            SetPoint(count);

            ++count;
        }

        yield return null;
    }

    public void SetPoint(int pointid)
    {
        if (pointid <= maxpoint)
        {
            //アクティブに
            IsArrowActive = true;

            //親登録
            hintarrow.parent = hintarrow_point[pointid];

            //ローカル座標を０に
            hintarrow.localPosition = Vector3.zero;
            hintarrow.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// リップ矢印アクティブオフ
    /// </summary>
    public IEnumerator IHintArrowInActive()
    {
        yield return null;

        IsArrowActive = false;
    }
}
