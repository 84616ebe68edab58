/*
 * Fades a full-screen SpriteRenderer, bgfade, in or out, then runs a caller's coroutine.
 * FadeinStart and FadeoutStart drive two TweenAlpha components built in Awake and start the stored
 * fnish coroutine from each tween's finish callback. FadeoutStart expects the sprite to be shown
 * already; when it finishes, it hides the sprite and rewinds both tweens. The older coroutines in
 * the region set the alpha each frame from Time.timeSinceLevelLoad. ITransAction and ITrans fade
 * in, run the callback while the screen is covered, then fade out, with each half taking fadetime
 * / 2.
 */
using System.Linq;
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StageFade : MonoBehaviour {

	/// <summary>
	/// Holds the coroutines to run after the fade-in and after the fade-out; either may be null.
	/// </summary>
	public struct FinishMethod {
		public Func<IEnumerator> fadein;
		public Func<IEnumerator> fadeout;
		public FinishMethod(Func<IEnumerator> _fadein, Func<IEnumerator> _fadeout) {
			this.fadein = _fadein;
			this.fadeout = _fadeout;
		}
	}

	[SerializeField]
	SpriteRenderer bgfade;

	struct TweenObj{
		public TweenAlpha fadein;
		public TweenAlpha fadeout;
	}

	TweenObj tweenbg;

	GameObject cache_gameobj;
	public bool IsFadeBg {
		get { return cache_gameobj.activeSelf; }
		set { cache_gameobj.SetActive (value); }
	}

	public FinishMethod fnish;
	Action fadeinmethod;
	Action fadeoutmethod;

	/// <summary>
	/// Both tweens start disabled, so they stay idle until a Start method plays them, and the
	/// sprite stays hidden until FadeinStart shows it.
	/// </summary>
	void Awake() {

		cache_gameobj = bgfade.gameObject;

		tweenbg.fadein = cache_gameobj.AddComponent<TweenAlpha> ();
		tweenbg.fadein.enabled = false;
		tweenbg.fadein.from = 0.0f;
		tweenbg.fadein.to = 1.0f;

		tweenbg.fadeout = cache_gameobj.AddComponent<TweenAlpha> ();
		tweenbg.fadeout.enabled = false;
		tweenbg.fadeout.from = 1.0f;
		tweenbg.fadeout.to = 0.0f;

		IsFadeBg = false;

	}

	void Start () {

	}

	public void FadeinStart(Func<IEnumerator> method, Color color, float fadetime) {

		tweenbg.fadein.duration = fadetime;
		fnish.fadein = method;
		bgfade.color = color;
		IsFadeBg = true;

		// The finish callback is set again on every call, so only the latest call's coroutine
		// runs.
		tweenbg.fadein.SetOnFinished (() => {
			StartCoroutine(IFadeinFinish());
		});

		tweenbg.fadein.PlayForward ();

	}

	/// <summary>
	/// Does not show bgfade itself; it fades out whatever FadeinStart left visible.
	/// </summary>
	public void FadeoutStart(Func<IEnumerator> method, Color color, float fadetime) {

		tweenbg.fadeout.duration = fadetime;
		fnish.fadeout = method;
		bgfade.color = color;

		tweenbg.fadeout.SetOnFinished (() => {
			StartCoroutine(IFadeoutFinish());
		});

		tweenbg.fadeout.PlayForward ();

	}

	IEnumerator IFadeinFinish() {
		// With no callback set, this just yields one frame.
		if(fnish.fadein != null) {
			yield return StartCoroutine (fnish.fadein());
		}
		else {
			yield return null;
		}
	}

	IEnumerator IFadeoutFinish() {

		// Hiding the sprite and rewinding both tweens lets the next FadeinStart begin again from
		// alpha 0.
		IsFadeBg = false;
		tweenbg.fadein.enabled = false;
		tweenbg.fadeout.enabled = false;

		tweenbg.fadein.ResetToBeginning ();
		tweenbg.fadeout.ResetToBeginning ();

		if(fnish.fadeout != null) {
			yield return StartCoroutine (fnish.fadeout());
		}
		else {
			yield return null;
		}
	}

	#region 古い

	/// <summary>
	/// フェードイン
	/// </summary>
	/// <param name="method">花火→代入不要、火だるま代入</param>
	public IEnumerator IFadeinStart(Func<IEnumerator> method, Color color, float fadetime) {

		// Although alpha is set to 1 here, the first loop pass sets it to Lerp(0, 1, 0) = 0 before
		// any frame yields.
		MyExtention.SetColor (bgfade, 1.0f);
		bgfade.SetActive (true);

		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = fadetime;

		//フェードをかける
		while (diff <= interval) {

			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (0, 1, diff / interval);
			MyExtention.SetColor (bgfade, alpha);

			yield return null;
		}

		// bgfade is still fully visible when method starts.
		yield return StartCoroutine (method ());

	}

	/// <summary>
	/// フェードアウト
	/// </summary>
	/// <param name="method">花火・火だるま→代入不要</param>
	public IEnumerator IFadeoutStart(Func<IEnumerator> method, Color color, float fadetime) {

		MyExtention.SetColor (bgfade, 1.0f);
		bgfade.SetActive (true);

		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = fadetime;

		//フェードをかける
		while (diff <= interval) {

			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (1, 0, diff / interval);
			MyExtention.SetColor (bgfade, alpha);

			yield return null;
		}

		MyExtention.SetColor (bgfade, 0);
		// Unlike the fade-in, this hides the sprite before method runs.
		bgfade.SetActive (false);

		//bgfireのスクリプトへ復帰
		yield return StartCoroutine (method ());
	}

	/// <summary>
	/// TransButton用のフェードイン後とフェードアウトまでを1つの関数内で行う
	/// </summary>
	/// <returns>The transaction.</returns>
	/// <param name="mehtod">Mehtod.</param>
	public IEnumerator ITransAction(Action method, Color color, float fadetime) {

		MyExtention.SetColor (bgfade, 1.0f);
		bgfade.SetActive (true);

		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		// Each half takes fadetime / 2, so fadetime 1 gives 0.5 seconds in and 0.5 seconds out.
		float interval = fadetime/2.0f;

		//フェードをかける
		while (diff <= interval) {

			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (0, 1, diff / interval);
			MyExtention.SetColor (bgfade, alpha);
			yield return null;
		}

		if(method != null) {
			// The action runs once the fade-in loop ends, while the screen is fully covered.
			method ();
		}

		// Restarting the clock makes the fade-out time its own half from zero.
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;

		//フェードをかける
		while (diff <= interval) {

			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (1, 0, diff / interval);
			MyExtention.SetColor (bgfade, alpha);

			yield return null;
		}

		MyExtention.SetColor (bgfade, 0);
		bgfade.SetActive (false);

		yield return null;

	}

	/// <summary>
	/// (大段)TransButton用のフェードイン後とフェードアウトまでを1つの関数内で行う
	/// </summary>
	/// <returns>The transaction.</returns>
	/// <param name="mehtod">Mehtod.</param>
	public IEnumerator ITrans(Func<IEnumerator> method, Color color, float fadetime) {

		MyExtention.SetColor (bgfade, 1.0f);
		bgfade.SetActive (true);

		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = fadetime/2.0f;

		//フェードをかける
		while (diff <= interval) {

			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (0, 1, diff / interval);
			MyExtention.SetColor (bgfade, alpha);
			yield return null;
		}

		if(method != null) {
			// Unlike ITransAction, this waits for the whole coroutine to finish before fading out.
			yield return StartCoroutine(method());
		}

		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;

		//フェードをかける
		while (diff <= interval) {

			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (1, 0, diff / interval);
			MyExtention.SetColor (bgfade, alpha);

			yield return null;
		}

		MyExtention.SetColor (bgfade, 0);
		bgfade.SetActive (false);

		yield return null;

	}

	#endregion

}
