/*
 * Holds the speaker plate shown beside dialogue: a serialized IconPlate wraps a sprite and the
 * label on its first child, and the outer methods show, hide, dim and fill it. PlateChange shows
 * the plate only for the Icon type with a non-empty name. It then sets the label to that name and
 * the sprite name to one built from it. Init must run before the other calls, because it caches
 * the sprite and label components.
 */
using UnityEngine;
using System;

public class TextPlate : MonoBehaviour {
  [Serializable]
  public class NamePlate {
    [SerializeField] protected GameObject obj;
    protected UISprite name_plate;
    protected UILabel name_label;

    public virtual void Init() {
      name_plate = obj.GetComponent<UISprite> ();
      // The label comes from the first child, so the object needs at least one child that carries
      // a UILabel.
      name_label = obj.transform.GetChild (0).GetComponent<UILabel> ();
      if (IsActive) {
        IsActive = false;
      }
    }

    public bool IsActive {
      get { return obj.activeSelf; }
      set { obj.SetActive (value); }
    }

    public virtual void PlateColor(bool dark) {

    }

    public string NameLabel { get { return name_label.text; } set { name_label.text = value; } }
  }

  [Serializable]
  public class IconPlate : NamePlate {
    UISprite icon_plate;

    public override void Init() {
      icon_plate = obj.GetComponent<UISprite> ();
      name_label = icon_plate.cachedTransform.GetChild(0).GetComponent<UILabel> ();
      if (IsActive) {
        IsActive = false;
      }
    }

    public string SpriteName { get { return icon_plate.spriteName; } set { icon_plate.spriteName = value; } }

    /// <summary>
    /// Dark draws both the sprite and the label in gray; otherwise both are white.
    /// </summary>
    public override void PlateColor(bool dark) {
      icon_plate.SetColor (dark ? Color.gray : Color.white);
      name_label.SetColor (dark ? Color.gray : Color.white);
    }
  }

  public enum PointType { None, Left, Right }
  public enum PlateType { Name, Icon }

  [SerializeField] IconPlate iconplate;

  public void Init() {
    iconplate.Init ();
  }

  void Start () {

  }

  /// <summary>
  /// Can only hide an active plate or leave it as it is; an inactive plate is never shown here.
  /// </summary>
  public void PlateActive(bool active) {
    if (iconplate.IsActive) {
      iconplate.IsActive = active;
    }
  }

  public void PlateColor(bool dark) {
    if (iconplate.IsActive) {
      iconplate.PlateColor (dark);
    }
  }

  public void PlateChange(PlateType type, string _name) {
    if (string.IsNullOrEmpty (_name)) {
      iconplate.IsActive = false;
      return;
    }
    bool nameonly = type == PlateType.Name;
    iconplate.IsActive = !nameonly;
    if (iconplate.IsActive) {
      iconplate.PlateColor (false);
      iconplate.NameLabel = _name;
      // For a name N, the sprite name becomes 顔(N).
      iconplate.SpriteName = PublicMethod.StringBuild ("顔(", _name, ")");
    }
  }
}
