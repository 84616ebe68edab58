/*
 * Runs a singleton dialogue window. TextSend is a coroutine that walks a list of lines, typing
 * each one character by character or showing it whole, and it waits for a tap between lines. Taps
 * arrive through OnTextWindowFrame and OnNextText, which set IsClick, while the close methods set
 * isclose, which TextSend checks at each wait so it can stop early. Stage object collision is
 * turned on while text runs and off when the window hides, and item collision and the bottom
 * toolbar are switched around it. Start must run before TextSend, because it caches the StageGroup
 * that TextSend uses without a null check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class TextWindow : Singleton<TextWindow> {
  [SerializeField] GameObject textwindow;
  [SerializeField] CharacterBase textplate;
  [SerializeField] UILabel textlabel;
  [SerializeField] GameObject closebtn;
  [SerializeField] GameObject sendbtn;
  [SerializeField] GameObject ui_collbg;
  [SerializeField] GameObject next;

  StageGroup stagegroup;
  bool isclose;
  bool istextsend;

  public static bool IsLoad { get; private set; }
  public bool IsCloseSound { get; set; }
  /// <summary>
  /// When set, the close button stays hidden at the end of TextSend, which resets this to false
  /// before finishing.
  /// </summary>
  public bool IsPriorCloseActive { get; set; }
  public bool IsActive {
    get {  return textwindow.activeSelf; }
    set {
      bool active = value;
      textwindow.SetActive(active);

      // Hiding also resets the plate, hides the close button and releases stage object collision.
      if (!active) {
        PlateDisable();
        IsCloseButtonActive = false;
        if (stagegroup != null) {
          stagegroup.IsObjColl = false;
        }
      }
    }
  }
  public bool IsUICollid { get { return ui_collbg.activeSelf; } set { ui_collbg.SetActive (value); } }
  public bool IsClick { get; set; }
  public bool IsCloseButtonActive { get { return closebtn.activeSelf; } set { closebtn.SetActive (value); } }
  public bool IsSendButtonActive { get { return sendbtn.activeSelf; } set { sendbtn.SetActive (value); } }
  public string TextLabel { get { return textlabel.text; } set { textlabel.text = value; } }
  public GameObject Frame { get { return textwindow; } }
  public GameObject CloseButton { get { return closebtn; } }
  public bool IsOption { get { return textplate.IsOption; } set { textplate.IsOption = value; } }

  UILabel closebtn_label;

  void Awake() {
    // Caches the first child, in name order, that carries a UILabel.
    foreach (Transform sub in closebtn.transform.Cast<Transform>().OrderBy(t => t.name)) {
      UILabel label = sub.GetComponent<UILabel> ();
      if (label != null) {
        closebtn_label = label;
        break;
      }
    }
  }

  // Use this for initialization
  void Start () {
    stagegroup = StageGroup.Instance;
    textplate.Init ();
    IsCloseSound = true;
    if (IsActive) {
      IsActive = false;
    }
  }

  /// <summary>
  /// ItemManager.IsItemColl receives the negation of isend_uicoll at the start and on the last
  /// line; is_closebutton decides whether the end shows a close button and waits for it; startmetod
  /// and endmetod run as coroutines before the first line and after the last.
  /// </summary>
  public IEnumerator TextSend(List<TextData.Data.Content.Line> textlist, float sendtime, bool isend_uicoll = false, bool is_closebutton = true, Func<IEnumerator> startmetod = null, Func<IEnumerator> endmetod = null) {

    IsSendButtonActive = false;
    IsCloseButtonActive = false;
    if (ItemManager.Instance != null) {
      ItemManager.Instance.IsItemColl (!isend_uicoll);
    }
    stagegroup.IsObjColl = true;
    // The frame collider is on while a line is typed, switched off once the line ends, and turned
    // back on at the top of each line.
    textwindow.collider2D.enabled = true;

    isclose = false;
    TextLabel = string.Empty;
    if (!IsActive) {
      IsActive = true;
      UIManager.Instance.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);
    }

    // With no list, the window shows a fixed message and ends at once, with no close button and no
    // restoring of item collision.
    if (textlist == null) {
      TextLabel = PublicMethod.StringBuild ("テキストデータがありません ");
      yield break;
    }

    if (startmetod != null) {
      yield return StartCoroutine(startmetod ());
    }

    for (int i = 0; i < textlist.Count; i++) {

      if (!textwindow.collider2D.enabled) {
        textwindow.collider2D.enabled = true;
      }

      TextData.Data.Content.Line linedata = textlist[i];
      string linetext = linedata.text;
      Plates (linedata);

      // A close that happened during the previous line's waits is caught here, before any of this
      // line is shown.
      if (isclose) {
        TextLabel = string.Empty;
        if (stagegroup.IsObjColl) {
          stagegroup.IsObjColl = false;
        }
        break;
      }

      if (linedata.LinestartAction != null) {
        linedata.LinestartAction ();
      }

      // IsLine lines appear at once; other lines add one character every sendtime seconds, so 20
      // characters at 0.05 take about one second.
      if (linedata.IsLine) {
        TextLabel = linetext;
      } else {
        for (int l = 0; l < linetext.Length; l++) {
          TextLabel += linetext[l].ToString();

          if (isclose) {
            TextLabel = string.Empty;
            if (stagegroup.IsObjColl) {
              stagegroup.IsObjColl = false;
            }
            break;
          }

          // A tap while typing shows the rest of the line at once.
          if (IsClick) {
            TextLabel = linetext;
            break;
          }
          yield return new WaitForSeconds(sendtime);
        }
        // A window closed while the line was typed runs none of the line's end steps.
        if (isclose) {
          break;
        }
      }

      // Clears the tap that finished the typing, so it does not also advance past the line.
      IsClick = false;

      // Typed lines show the send button on every line except the last; IsLine lines always show
      // it and turn off the frame collider.
      if (!linedata.IsLine) {
        IsSendButtonActive = i < textlist.Count - 1;
      } else {
        IsSendButtonActive = true;
        textwindow.collider2D.enabled = false;
      }

      // On the last line the send button is hidden and IsClick is forced true, so the wait below
      // passes without a tap.
      if (i >= textlist.Count - 1) {
        if (ItemManager.Instance != null) {
          ItemManager.Instance.IsItemColl (!isend_uicoll);
        }

        IsSendButtonActive = false;
        IsClick = true;
      }

      textwindow.collider2D.enabled = false;

      if (linedata.LineendAction != null) {
        linedata.LineendAction ();
      }

      // A line-end coroutine is awaited before the tap wait; otherwise one frame passes.
      if (linedata.LineendCoroutine != null) {
        yield return StartCoroutine (linedata.LineendCoroutine ());
      } else {
        yield return null;
      }

      // Waits one frame at a time for a tap; a close ends this wait, the line's ClickEvent still
      // runs, and the close check at the top of the next line stops the loop.
      while (!IsClick) {
        if (isclose) {
          TextLabel = string.Empty;
          if (stagegroup.IsObjColl) {
            stagegroup.IsObjColl = false;
          }
          break;
        }
        yield return null;
      }
      IsSendButtonActive = false;

      // The last line's text stays on screen after the tap.
      if (i < textlist.Count - 1) {
        TextLabel = string.Empty;
      }
      IsClick = false;

      if (linedata.ClickEvent != null) {
        yield return StartCoroutine (linedata.ClickEvent ());
      }
    }

    if (endmetod != null) {
      yield return StartCoroutine (endmetod ());
    } else {
      yield return null;
    }

    // The close button appears only if the window is still open and IsPriorCloseActive has not
    // asked to suppress it.
    if (IsActive && !IsPriorCloseActive) {
      IsCloseButtonActive = is_closebutton;
    } else {
      IsCloseButtonActive = false;
    }

    yield return null;
    // With is_closebutton the coroutine waits until the close button is hidden, which happens
    // whenever IsActive is set to false.
    if (is_closebutton) {
      while (IsCloseButtonActive) {
        yield return null;
      }
    }
    IsPriorCloseActive = false;

    if (ItemManager.Instance != null) {
      ItemManager.Instance.IsItemColl (true);
    }
  }

  /// <summary>
  /// A plate is shown only for a non-empty name other than 無 and a pointtype other than None;
  /// otherwise the plate is reset.
  /// </summary>
  void Plates(TextData.Data.Content.Line linedeta) {
    int side = 0;
    if (linedeta.pointtype == TextPlate.PointType.Right) {
      side = 1;
    }

    if (!string.IsNullOrEmpty (linedeta.platename) && linedeta.platename != "無" && linedeta.pointtype != TextPlate.PointType.None) {
      AppliSetting (linedeta.platename);
      textplate.PlateChange (linedeta);
    } else {
      PlateDisable ();
    }
  }

  void AppliSetting(string platename) {

  }

  /// <summary>
  /// Resets the plate by running its Init again.
  /// </summary>
  public void PlateDisable() {
    textplate.Init ();
  }

  public void OnTextWindowFrame() {
    IsClick = true;
  }

  public void OnNextText() {
    AudioController.Play ("タップ");
    IsClick = true;
  }

  /// <summary>
  /// IsCloseSound lets a single close go silent; it is set back to true after every close.
  /// </summary>
  public void OnTextWindowClose() {
    if (IsCloseSound) {
      AudioController.Play ("タップ");
    }
    IsCloseSound = true;

    WindowClose (false);
  }

  /// <summary>
  /// メニューから呼んだ時のメソッド
  /// </summary>
  /// <param name="isobjcoll">オブジェクトの当たり判定を切る</param>
  public void TextWindowClose(bool isobjcoll, bool issound = true) {
    // Does nothing when the window is already hidden.
    if (!IsActive) {
      return;
    }
    if (issound) {
      AudioController.Play ("タップ");
    }

    WindowClose (isobjcoll);
  }

  /// <summary>
  /// isclose lets a running TextSend stop at its next check, and the frame collider is left
  /// enabled.
  /// </summary>
  void WindowClose(bool isobjcoll) {
    textwindow.collider2D.enabled = true;
    isclose = true;
    IsActive = false;
    // Set after IsActive, whose setter unblocks the stage.
    if (stagegroup != null) {
      stagegroup.IsObjColl = isobjcoll;
    }
    IsClick = false;
    TextLabel = string.Empty;
    if (BaseGameManager.Instance != null) {
      BaseGameManager.Instance.AdPosterButtonActive (false);
    }
    // The bottom toolbar comes back unless the stage location contains 福引.
    if (StageGroup.Instance != null && !StageGroup.Instance.Location.Contains ("福引")) {
      UIManager.Instance.GetToolBar.IsToolBarActive (ToolBar.Type.Bottom);
    }
  }

  /// <summary>
  /// オブジェクトが直で呼び出した時のメソッド
  /// </summary>
  public void OnTextWindowObjClose() {
    // Unlike WindowClose, this leaves isclose untouched and makes no sound or toolbar change.
    IsActive = false;
    IsClick = false;
    TextLabel = string.Empty;
  }
}
