/*
 * Slides a window between two local positions with a TweenPosition and plays a matching sound.
 * Init sets the start position and the tween's from and to values from the given state.
 * OpenToClose flips IsClose and plays the tween forward or backward. RePosition stops the tween
 * and snaps the window to the position that matches IsClose.
 */
using System.Collections.Generic;
using UnityEngine;

public class TweenWindow : MonoBehaviour {

	[SerializeField]
	TweenPosition tweenpos;

	[SerializeField]
	List<Vector3> points;

	public bool IsClose { get; private set; }

	Transform cache_transform;
	public Transform WindowTransform {
		get {
			if(cache_transform == null) {
				cache_transform = tweenpos.transform;
			}
			return cache_transform;
		}
	}
	
	public enum State {
		Open,
		Close
	}

	State state;

	/// <summary>
	/// Init宣言
	/// </summary>
	/// <param name="_state">_state false:open, true: close</param>
	public void Init(State _state) {

		state = _state;

		IsClose = state == State.Close;

		// points[0] is the open position and points[1] the closed one. The tween always runs from
		// the initial state's point to the other point.
		WindowTransform.localPosition = points [IsClose ? 1 : 0];
		tweenpos.from = points [IsClose ? 1 : 0];
		tweenpos.to = points [IsClose ? 0 : 1];

	}

	public void OpenToClose() {

		IsClose = !IsClose;

		//音
		AudioController.Stop ("窓開ける");
		AudioController.Stop ("窓しめる");
		// The sound follows the way the window now moves.
		AudioController.Play (IsClose ? "窓しめる" : "窓開ける");
		// Forward means leaving the initial state. After Init(Close), opening (IsClose false)
		// plays forward to points[0], and closing again plays backward.
		if(state == State.Close) {
			tweenpos.Play(!IsClose);
		}
		else if(state == State.Open) {
			tweenpos.Play(IsClose);
		}
	}

	public void RePosition(){
		AudioController.Stop ("窓開ける", 0.1f);
		AudioController.Stop ("窓しめる", 0.1f);
		tweenpos.enabled = false;
		// Disabling the tween first keeps it from moving the window after the snap.
		WindowTransform.localPosition = points [IsClose ? 1 : 0];
	}

	public void SetOnFinished(EventDelegate.Callback callback) {
		tweenpos.SetOnFinished(callback);
	}

}
