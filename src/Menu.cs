/*
 * Drives an in-game menu panel that slides open and closed with a TweenPosition, hiding ad banners
 * and icons while it is open and restoring them after it closes. Init must run first, because it
 * caches the tween and the stage number that OnMenu and MenuClose rely on. Opening records whether
 * an up-screen or the text window was showing, and closing reads those flags to decide whether to
 * release stage object collision. The tween's finish callback is swapped between
 * MenuTweenStartFinish and MenuTweenReverseFinish, so each direction runs its own follow-up. The
 * remaining handlers pass button presses on to other scene singletons or to the hint view.
 */
using UnityEngine;
using System.Collections.Generic;
using App.UI;

public class Menu : MonoBehaviour {
  [SerializeField] GameObject menuobj;
  [SerializeField] GameObject menubgcoll;
  [SerializeField] GameObject closebutton;
  [SerializeField] UILabel stage_label;
  [SerializeField] HintWebView hint;
  /// <summary>
  /// Promotion objects addressed by index; index 1 is the one shown when ads are off, and its state
  /// decides whether the SNS icons show in OnMenu.
  /// </summary>
  [SerializeField] List<GameObject> snspr;
  [SerializeField] List<GameObject> snsicons;
  [SerializeField] Tutorial tutorial;
  [SerializeField] GameObject notification;

  //アプリでのステージ数
  int stage_number;
  TweenPosition menu_tween;
  /// <summary>
  /// Snapshots taken in OnMenu; if either was true when the menu opened, closing leaves stage
  /// object collision on.
  /// </summary>
  bool is_upscreen;
  bool is_textwindow;

  /// <summary>
  /// Setting toggles the panel and its background collider together, while reading checks only the
  /// panel.
  /// </summary>
  public bool IsMenu {
    get {
      return menuobj.activeSelf;
    }
    set {
      menuobj.SetActive (value);
      menubgcoll.SetActive (value);
    }
  }

  public bool IsCloseButton {
    get {
      return closebutton.activeSelf;
    }
    set {
      closebutton.SetActive (value);
    }
  }

  public bool IsNotification {
    get {
      return notification.activeSelf;
    }
    set {
      notification.SetActive (value);
    }
  }

  public void Init() {
    if (IsMenu) {
      IsMenu = false;
    }
    if (!AdManager.IsAd) {
      //自社アプリのプロモーション
      snspr[1].SetActive (true);
    } else {
      //ランダムにアプリ広告を表示
      snspr[Random.Range (0, snspr.Count)].SetActive (true);
    }
    menu_tween = menuobj.GetComponent<TweenPosition>();
    // Adds one to NowSceneID, so scene 0 gives stage 1; an id of -1 or lower gives a number below
    // 1, and the label is then left unchanged.
    stage_number = SceneManager.NowSceneID + 1;
    if (stage_number >= 1) {
      stage_label.text = stage_number.ToString ();
    }
    if (hint != null) {
      hint.Init (stage_number);
    }
    // The notification shows only when the stored flag equals 1; a missing key reads as 0.
    IsNotification = PlayerPrefs.GetInt ("コレクション追加", 0) == 1;
  }

  //メニュー開閉
  public void OnMenu() {
    AudioController.Play ("メニューbtn");
    if (AdManager.IsAd) {
      // With ads on, every promotion object is flipped, and the index of each one left active is
      // stored, so the last active index wins.
      for (int i = 0; i < snspr.Count; i++) {
        snspr[i].SetActive (!snspr[i].activeSelf);
        if (snspr[i].activeSelf) {
          Session.SetInt ("自社PR", i);
        }
      }
    }
    // SNS icons are shown exactly when the index-1 promotion is hidden.
    snsicons.ForEach (item => item.SetActive (!snspr[1].activeSelf));
    menubgcoll.SetActive (true);
    IsMenu = true;
    // The callback is set before playing, so MenuTweenStartFinish runs when the slide-in ends.
    menu_tween.SetOnFinished (MenuTweenStartFinish);
    menu_tween.PlayForward ();
    if (AdManager.Instance != null) {
      AdManager.Instance.BannerHide ();
      AdManager.Instance.IconHide ();
    }
    if (StageGroup.Instance != null) {
      StageGroup.Instance.IsObjColl = true;
    }
    if (UpScreenGroup.Instance != null) {
      is_upscreen = UpScreenGroup.Instance.IsUpScreen;
    }
    if (TextWindow.Instance != null) {
      is_textwindow = TextWindow.Instance.IsActive;
    }
    CommonWebView.Hide();
  }

  //メニューを閉じる(インタースティシャル表示)
  public void OnMenuClose() {
    MenuClose (true);
    if (AdManager.Instance != null) {
      AdManager.Instance.InterstitialShow ();
    }
  }

  //ヒント閉じる
  public void OnHintClose() {
    HintClose();
  }

  /// <summary>
  /// isclose only controls the tap sound; a caller that passes nothing closes silently.
  /// </summary>
  public void MenuClose(bool isclose = false) {
    if (isclose) {
      AudioController.Play ("タップ");
    }
    if (AdManager.Instance != null) {
      AdManager.Instance.RectangleHide ();
    }
    // Hidden at once so the button cannot be pressed again during the reverse tween.
    IsCloseButton = false;
    menu_tween.SetOnFinished (MenuTweenReverseFinish);
    menu_tween.PlayReverse ();
    // Collision is released here and again in MenuTweenReverseFinish, under the same condition.
    if (StageGroup.Instance != null && !is_upscreen && !is_textwindow) {
      StageGroup.Instance.IsObjColl = false;
    }
  }

  /// <summary>
  /// Runs when the slide-in ends: it shows the in-menu rectangle ad first and only then enables the
  /// close button.
  /// </summary>
  void MenuTweenStartFinish() {
    if (AdManager.Instance != null) {
      AdManager.Instance.RectangleShow ("メニュー内レクタングル");
    }
    IsCloseButton = true;
  }

  void MenuTweenReverseFinish() {
    if (AdManager.Instance != null) {
      AdManager.Instance.BannerShow ("上段バナー");
      AdManager.Instance.BannerShow ("下段バナー");
      AdManager.Instance.IconShow ("アイテムアイコン");
    }
    if (StageGroup.Instance != null && !is_upscreen && !is_textwindow) {
      StageGroup.Instance.IsObjColl = false;
    }
    // The common web view returns only when the current up-screen's name contains EscapeIcon.
    if (UpScreenGroup.Instance != null && UpScreenGroup.Instance.NowUpScreenName.Contains("EscapeIcon")) {
      CommonWebView.Show();
    }
    // The panel is deactivated only after the reverse tween, and the callback is reset to the open
    // handler for the next OnMenu.
    IsMenu = false;
    menu_tween.SetOnFinished (MenuTweenStartFinish);
  }

  //チュートリアル
  public void OnTutorial() {
    tutorial.IsPageActive = true;
  }

  //タイトルへ戻る
  public void OnTitle() {
    AudioController.Play ("タップ");
    FadeManager.SetColor (Color.white);
    StartCoroutine(FadeManager.Instance.Darkly ("Title", 0.25f));
  }

  //ステージセレクト
  public void OnStageSelect() {
    AudioController.Play ("タップ");
    if (AdManager.Instance != null) {
      AdManager.Instance.IconHide ();
    }
    StageClear.Instance.OnStageSelect ();
  }

  //レポート
  public void OnReport() {
    StageClear.Instance.OnReport ();
  }

  //アプリ案内
  public void OnMoreApp() {
    if (AdManager.Instance != null) {
      AdManager.Instance.MoreAppShow ();
    }
  }

  //ラインスタンプ
  public void OnLineStamp() {
    StageClear.Instance.OnLineStamp ();
  }

  //ヒント案内
  public void OnHint() {
    AudioController.Play ("タップ");
    if (AdManager.Instance != null) {
      // The rectangle ad is hidden while the hint is up, and HintClose shows it again.
      AdManager.Instance.RectangleHide ();
    }
    hint.IsVisibility = true;
  }

  /// <summary>
  /// Returns true when a visible hint was closed and the rectangle restored, false when nothing was
  /// showing; OnHintClose ignores the result.
  /// </summary>
  bool HintClose() {
    if (hint.IsVisibility) {
      AudioController.Play ("タップ");
      hint.IsVisibility = false;
      if (AdManager.Instance != null) {
        AdManager.Instance.RectangleShow ("メニュー内レクタングル");
      }
      return true;
    }
    return false;
  }

}
