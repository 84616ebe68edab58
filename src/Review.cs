/*
 * Shows a review prompt: OnReview saves a flag, opens the stored review URL and hides the prompt,
 * while OnLaterReview only hides it.
 */
using UnityEngine;

public class Review : MonoBehaviour {
  [SerializeField] GameObject obj;

  string url;

  void Start() {
    url = PlayerPrefs.GetString ("reviewurl");
  }

  /// <summary>
  /// レビューする
  /// </summary>
  public void OnReview() {
    PlayerPrefs.SetInt ("レビュー", 1);
    Application.OpenURL (url);
    obj.SetActive (false);
  }

  /// <summary>
  /// レビューしない
  /// </summary>
  public void OnLaterReview() {
    obj.SetActive (false);
  }
}
