/*
 * Adds a speaker name label to BaseTextSend, read and written through NameLabel.
 */
using UnityEngine;

[System.Serializable]
public class TextSend : BaseTextSend {
  [SerializeField] UILabel name_label;

  public string NameLabel { get { return name_label.text; } set { name_label.text = value; } }
}
