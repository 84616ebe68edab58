/*
 * Runs the screenshot and share overlays. OnScreenShot captures the screen into a sprite and fades
 * the preview in, OnSNS opens the share panel, and OnClose hides whichever overlay is open and
 * restores the ads that were hidden for it. A UI collider and the menu's close button are toggled
 * on and off around these overlays. Awake puts everything into its closed state.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using App.UI;
using UIInfo;

public class Share : MonoBehaviour {
  [SerializeField] GameObject uicoll;
  [SerializeField] Menu menu;
  [SerializeField] ScreenShotObj screenshot;
  [SerializeField] ShareObj shareobj;

  [Serializable]
  public class ScreenShotObj {
    [SerializeField] GameObject obj;
    [SerializeField] UI2DSprite screenshot;
    /// <summary>
    /// Used both as the capture size and as the sprite rect's height.
    /// </summary>
    [SerializeField] int size = 580;
    /// <summary>
    /// Duration passed to the fade that reveals the preview.
    /// </summary>
    [SerializeField] float takeflash = 0.05f;

    public Transform GetTransform { get { return obj.transform; } }
    public bool IsActive {
      get { return obj.activeSelf; }
      set { obj.SetActive (value); }
    }
    public int Size { get { return size; } }
    public float TakeFlash { get { return takeflash; } }
    public UI2DSprite GetScreenShot { get { return screenshot; } }
  }

  [Serializable]
  public class ShareObj {
    [SerializeField] GameObject shareobj;

    public bool IsActive {
      get { return shareobj.activeSelf; }
      set { shareobj.SetActive (value); }
    }
  }

  public bool IsActive {
    // True when either overlay is up; setting it drives both together.
    get { return screenshot.IsActive || shareobj.IsActive; }
    set {
      screenshot.IsActive = value;
      shareobj.IsActive = value;
    }
  }

  public bool IsUICollActive { get { return uicoll.activeSelf; } set { uicoll.SetActive (value); } }
  public bool IsMenuCloseActive {
    get {
      // With no menu, the close button reads as hidden and writes are ignored.
      return menu != null ? menu.IsCloseButton : false;
    }
    set {
      if (menu != null) {
        menu.IsCloseButton = value;
      }
    }
  }

  void Awake() {
    if (IsActive) {
      IsActive = false;
    }
    if (IsUICollActive) {
      IsUICollActive = false;
    }
    if (!IsMenuCloseActive) {
      IsMenuCloseActive = true;
    }
    // Finds children named Frame and hides any ClipBoard child under them; sorting by name only
    // fixes the order in which they are visited.
    foreach (Transform f in screenshot.GetTransform.Cast<Transform>().OrderBy(t => t.name)) {
      if (f.name == "Frame") {
        foreach (Transform clip in f.Cast<Transform>().OrderBy(t => t.name)) {
          if (clip.name == "ClipBoard") {
            clip.SetActive (false);
          }
        }
      }
    }
  }

  public void OnScreenShot() {
    IsUICollActive = true;
    StartCoroutine(IScreenShot ());
  }

  IEnumerator IScreenShot() {
    // The capture is started but not awaited; only the fade below is waited on.
    StartCoroutine (ScreenShot.ITakeScreenShot (() => {
      if (AdManager.Instance != null) {
        AdManager.Instance.BannerHide();
      }
      // The sprite rect keeps the screen's aspect with the longer side scaled to Size. For
      // example, at Size 580 on a 1080x1920 screen the width is 580/1920*1080 = 326, giving
      // 326x580. The texture is loaded at the same Size, so it is that large.
      Texture2D t = (Texture2D)ScreenShot.LoadScreenShot (screenshot.Size);
      // 取得したTextureのサイズに合わせてspriteを生成する
      int width = (int)((float)screenshot.Size / Mathf.Max (Screen.width, Screen.height) * Screen.width);
      // Pivot at the origin and 100 pixels per unit; MakePixelPerfect then sizes the widget to the
      // sprite.
      Sprite s = Sprite.Create (t, new Rect (0, 0, width, screenshot.Size), Vector2.zero, 100f);
      // Point filtering stops the preview from blending neighbouring pixels.
      s.texture.filterMode = FilterMode.Point;
      s.texture.Apply ();
      screenshot.GetScreenShot.sprite2D = s;
      screenshot.GetScreenShot.MakePixelPerfect ();
      return;
    }, screenshot.Size));
    yield return StartCoroutine (FadeManager.Instance.TransFade (
      screenshot.TakeFlash,
      () => {
        // The shutter sound and the preview appear inside the fade's callback.
        AudioController.Play ("撮影");
        screenshot.IsActive = true;
      }
    ));
  }

  public void OnSNS() {
    if (AdManager.Instance != null) {
      AdManager.Instance.RectangleHide();
    }
    IsUICollActive = true;
    shareobj.IsActive = true;
    // The menu close button stays hidden while the share panel is open, and OnClose restores it.
    IsMenuCloseActive = false;
  }

  public void OnClose() {
    AudioController.Play ("タップ");
    IsUICollActive = false;
    IsMenuCloseActive = true;
    // Banners come back only when the screenshot preview was open, because the capture hid them.
    if (screenshot.IsActive) {
      if (AdManager.Instance != null) {
        AdManager.Instance.BannerShow ("上段バナー");
        AdManager.Instance.BannerShow ("下段バナー");
      }
      screenshot.IsActive = false;
    }
    if (shareobj.IsActive) {
      shareobj.IsActive = false;
      // The rectangle ad, hidden by OnSNS, returns 0.1 seconds after the share panel closes.
      CoroutineCommon.CallWaitForSeconds (0.1f, () => {
        if (AdManager.Instance != null) {
          AdManager.Instance.RectangleShow ();
        }
      });
    }
  }

  public void OnClipBoardCopy() {
    // Puts a fixed string on the clipboard.
    ClipBoardHelper.ClipBoard = "テスト1";
  }
}
