/*
 * Runs the ending sequence: three page sprites fade in and out one after another, then a feedback
 * popup or the end buttons appear. Awake gives each page a one-second TweenAlpha, ordered by
 * object name, and every tween reports to TweenFinish, whose counter picks the next step. Start
 * fades the screen in and shows the first page. The popup leads to the reviewobj or reportobj
 * panel. Answering "Yes" stores "感想" = 1 in PlayerPrefs, so later endings skip the popup.
 */
using System.Linq;
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ending : MonoBehaviour {

	[SerializeField]
	Transform pageobj;
	[SerializeField]
	AnimationCurve ani_curve;

	[SerializeField]
	Popup popup;

	[SerializeField]
	GameObject buttons;

	[Serializable]
	struct Popup {
		public GameObject body;
		public TweenScale scale;
		public GameObject popupobj;
		public GameObject reviewobj;
		public GameObject reportobj;
	}

	void Awake() {
		// Pages are sorted by name, so pages[0] to pages[2] follow the child names rather than the
		// hierarchy order.
		foreach(Transform t in pageobj.Cast<Transform>().OrderBy( t => t.name)) {
			UI2DSprite sprite = t.GetComponent<UI2DSprite>();
			sprite.alpha = 0.0f;
			sprite.SetActive(false);
			TweenAlpha alpha = t.gameObject.AddComponent<TweenAlpha>();
			alpha.from = 0.0f;
			alpha.to = 1.0f;
			alpha.animationCurve = ani_curve;
			alpha.duration = 1.0f;
			alpha.SetOnFinished(TweenFinish);
			pages.Add(alpha);
		}
	}

	List<TweenAlpha> pages = new List<TweenAlpha>();

	IEnumerator Start () {

		// IsLodingAnima is false only while this fade runs and is set back to true afterwards.
		Singleton<FadeManager>.Instance.IsLodingAnima = false;
		yield return StartCoroutine (Singleton<FadeManager>.Instance.Brightly (0.5f));
		AudioController.PlayMusic ("タイトル・リザルト");
		Singleton<FadeManager>.Instance.IsLodingAnima = true;

		pages [0].SetActive (true);

	}

	int count;

	/// <summary>
	/// Each finished tween, forward or reversed, adds 1 to count. At 1 page 0 has appeared, at 2 it
	/// has faded away, at 3 page 1 has appeared, at 4 it has faded away, and at 5 page 2 has
	/// appeared. Each step waits 2 seconds before starting the next tween; any count above 5 does
	/// nothing.
	/// </summary>
	void TweenFinish() {
		count++;

		//1:PinkBall->2:NEXT->3:TweenBack
		if (count == 1) {
			CoroutineCommon.CallWaitForSeconds (2.0f, () => {
				pages [0].PlayReverse ();
			});
		}
		//1:TweenBack->2:NEXT
		else if (count == 2) {
			pages [0].SetActive (false);
			CoroutineCommon.CallWaitForSeconds (2.0f, () => {
				pages [1].SetActive(true);
			});
		}
		//1:MousePeace->2:NEXT
		else if (count == 3) {
			CoroutineCommon.CallWaitForSeconds (2.0f, () => {
				pages[1].PlayReverse();
			});
		}
		//1:MousePeace->2:NEXT
		else if (count == 4) {
			pages [1].SetActive (false);
			CoroutineCommon.CallWaitForSeconds (2.0f, () => {
				pages[2].SetActive(true);
			});
		}
		//ラスト
		else if (count == 5) {
			StartCoroutine(ILastShow());
		}

	}

	IEnumerator ILastShow() {

		yield return new WaitForSeconds (1.0f);

		// The popup appears only while "感想" is not 1; otherwise the buttons show at once.
		if(PlayerPrefs.GetInt("感想", 0) != 1) {
			popup.body.SetActive(true);
		}
		else {
			buttons.SetActive(true);
		}

	}

	public void OnHowWas(string objname) {
		// Any object name other than "Yes" opens the report panel.
		popup.popupobj.SetActive (false);
		if (objname == "Yes") {
			popup.reviewobj.SetActive (true);
		}
		else {
			popup.reportobj.SetActive (true);
		}
	}

	public void OnReview(string objname) {
		// On "Yes" this stores the flag, logs the event to the server and opens the stored
		// "reviewurl". Every answer then closes the popup and shows the buttons.
		if(objname == "Yes") {
			PlayerPrefs.SetInt("感想", 1);
			ActTransmission.PostData postdata = new ActTransmission.PostData ("review", 1);
			StartCoroutine (ActTransmission.DataTransmission.LogToServer (false, postdata));
			StartCoroutine (IReview ());
		}
		ButtonNO ();
	}

	IEnumerator IReview() {
		AudioController.Play ("タップ");
		// The 0.2-second wait lets the tap sound start before the URL is opened.
		yield return new WaitForSeconds (0.2f);
		Application.OpenURL (PlayerPrefs.GetString ("reviewurl"));
	}

	public void OnReport(string objname) {
		if(objname == "Yes") {
			PlayerPrefs.SetInt("感想", 1);
			ActTransmission.PostData postdata = new ActTransmission.PostData ("report", 1);
			StartCoroutine (ActTransmission.DataTransmission.LogToServer (false, postdata));
			StartCoroutine(IReport());
		}
		ButtonNO ();
	}

	IEnumerator IReport() {
		AudioController.Play ("タップ");
		yield return new WaitForSeconds (0.2f);
		var email = "feedback@mail.example";
		var subject = PublicMethod.StringBuild("ゲームの改善点など");
		// The subject is URL-escaped before it is placed in the mailto link.
		subject = PublicMethod.StringBuild(subject.MyEscapeURL());
		var content = PublicMethod.StringBuild("mailto:", email,"?subject=", subject);
		Application.OpenURL(content);
	}

	void ButtonNO() {
		popup.body.SetActive (false);
		buttons.SetActive (true);
	}

	public void OnLineStamp() {
		ActTransmission.PostData postdata = new ActTransmission.PostData ("linestore", 1);
		StartCoroutine (ActTransmission.DataTransmission.LogToServer (false, postdata));

		var mode = string.Empty;

		mode = "appli";

		// The link page URL is built from ServerExamination.BaseURL, with the app id, OS, stored
		// hash (or "none" when absent) and mode added as query parameters.
		var url = PublicMethod.StringBuild(ServerExamination.BaseURL, "webview/linestamp/linestamp.php");
		url = PublicMethod.StringBuild(url, "?aid=", "YOUR_APP_ID",
		                               "&os=", "android",
		                               "&hash=", PlayerPrefs.GetString("hash", "none"),
		                               "&viewtype=inline",
		                               "&mode=", mode
		                               );
		Application.OpenURL (url);
	}

	public void OnTitle() {
		StartCoroutine (ITitle ());
	}

	IEnumerator ITitle() {
		AudioController.Play ("タップ");
		yield return new WaitForSeconds (0.2f);
		AudioController.StopMusic (0.5f);
		// Sets a white fade colour, then fades out to the "Title" scene over 0.5 seconds.
		FadeManager.SetColor(Color.white);
		StartCoroutine (Singleton<FadeManager>.Instance.Darkly("Title", 0.5f, null));
	}

}
