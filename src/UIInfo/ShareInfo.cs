/*
 * Prepares a share panel. Init starts a download of the share text, and on success the text fills
 * the Android input field and the Android button is shown. Both share handlers put a screenshot
 * loaded at size 480 into the panel's texture; OnScreenShotShare captures a new one first.
 */
using UnityEngine;
using System;
using System.Collections;
using App.UI;

namespace UIInfo {

  public class ShareInfo : BaseUIInfo {
    [SerializeField] GameObject colliderbg;
    [SerializeField] UITexture screenshot;
    [SerializeField] ShareButton button;
    [SerializeField] UIInput android_label;

    public string ShareText { get; private set; }

    [Serializable]
    public class ShareButton {
      public GameObject android;
      public GameObject ios;
    }

    public override void Init() {
      ShareText = string.Empty;
      StartCoroutine ("ShareTextDL");
    }

    public void SetShareText() {
      android_label.value = ShareText;
    }

    IEnumerator ShareTextDL() {
      WWWForm form = new WWWForm ();
      form.AddField ("com", 0);
      // Posts a single field, com=0, to a relative path with an os=android query.
      string texturl = PublicMethod.StringBuild ("share/str.php", "?os=android");

      using (WWW www = new WWW (texturl, form)) {
        yield return www;
        try {
          // On an error the coroutine stops, so the Android button stays hidden and ShareText
          // stays empty.
          if (www.isDone && string.IsNullOrEmpty (www.error)) {
            ShareText = www.text;
          } else {
            Debug.Log (www.error);
            yield break;
          }
        } catch (Exception e) {
          Debug.LogError (e.Message);
          yield break;
        }
      }
      button.android.SetActive (true);
      SetShareText ();
    }

    public void OnShare() {
      ShareOpne (ScreenShot.LoadScreenShot (480));
    }

    public void OnScreenShotShare() {
      StartCoroutine (ScreenShot.ITakeScreenShot (() => {
        ShareOpne (ScreenShot.LoadScreenShot (480));
        return;
      }, 480));
    }

    void ShareOpne(Texture _screenshot) {
      AudioController.Play("ボタン");
      screenshot.mainTexture = _screenshot;
      screenshot.MakePixelPerfect ();
    }
  }
}
