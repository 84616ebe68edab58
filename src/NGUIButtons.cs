/*
 * Recolours an NGUI button and its label in one call; the default colour is always set on a
 * present button, and the mode flags choose whether the hover and pressed colours follow.
 */
using UnityEngine;
using System;

public class NGUIButtons : MonoBehaviour {
  [SerializeField] UIButton button;
  [SerializeField] UILabel label;

  /// <summary>
  /// Flags, so modes can be combined; All includes every state.
  /// </summary>
  [Flags]
  public enum ColorMode { Nomal = 0x1, Hover = 0x2, Pressed = 0x4, All = Nomal | Hover | Pressed }

  /// <summary>
  /// NGUIボタンの色を変える
  /// </summary>
  /// <param name="mode">色を変えるモードを含める</param>
  public void SetColor(Color color, ColorMode mode = ColorMode.Nomal) {
    if (button != null) {
      button.defaultColor = color;
      if (mode.HasFlag (ColorMode.Hover)) {
        button.hover = color;
      }
      if (mode.HasFlag (ColorMode.Pressed)) {
        button.pressed = color;
      }
    }
    if (label != null) {
      label.color = color;
    }
  }
}
