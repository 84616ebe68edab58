/*
 * Captures a screenshot through ScreenShot and shows it in a panel whose visibility IsActive
 * controls through obj. The panel starts hidden in Awake, and OnScreenShot reveals it only once
 * the capture callback runs; OnClose hides it again.
 */
using UnityEngine;

public class CameraObj : MonoBehaviour
{
    /// <summary>
    /// 親オブジェクト
    /// </summary>
    [SerializeField]
    GameObject obj;

    /// <summary>
    /// スクリーンショット
    /// </summary>
    [SerializeField]
    UI2DSprite screenshot;

    int size = 480;

    public bool IsActive
    {
        set
        {
            obj.SetActive(value);
        }

        get
        {
            return obj.activeSelf;
        }
    }

    public UI2DSprite GetScreenShot
    {
        get
        {
            return screenshot;
        }
    }

    void Awake()
    {
        if (IsActive)
        {
            IsActive = false;
        }
    }

    public void OnScreenShot()
    {
        StartCoroutine(ScreenShot.ITakeScreenShot(() =>
        {
            IsActive = true;

            var tex = (Texture2D)ScreenShot.LoadScreenShot(size);

            // The width scales the screen width by size over the longer screen side. For example,
            // 1080x1920 gives 480 / 1920 * 1080 = 270.
            int setwidth = (int)((float)size / Mathf.Max(Screen.width, Screen.height) * Screen.width);

            var sp = Sprite.Create(tex, new Rect(0, 0, setwidth, size - 100), Vector2.zero, 100);
            sp.texture.filterMode = FilterMode.Point;

            sp.texture.Apply();

            GetScreenShot.sprite2D = sp;
            GetScreenShot.MakePixelPerfect();

        }, size));
    }

    public void OnClose()
    {
        IsActive = false;
    }

    public void OnClipBoardCopy()
    {
        ClipBoardHelper.ClipBoard = "テスト1";
    }
}
