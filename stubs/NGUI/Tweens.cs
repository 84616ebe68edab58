// Stand-in for NGUI's tweens. A tween moves its value from `from` to `to` over `duration` seconds
// of game time while it is enabled and its object is active (an enabled tween on a hidden object
// starts when the object is shown), forward or in reverse, then disables itself and runs its
// onFinished list.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public AnimationCurve animationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float factor;
	float direction = 1f;

	void Start() { Update(); }

	void Update()
	{
		factor += (duration > 0f ? Time.deltaTime / duration : 1f) * direction;
		if (factor >= 1f || factor <= 0f)
		{
			factor = Mathf.Clamp01(factor);
			Sample(factor);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else
		{
			Sample(factor);
		}
	}

	void Sample(float f)
	{
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(f) : f);
	}

	protected abstract void OnUpdate(float f);

	public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		enabled = true;
		Update();
	}

	public void Play() { Play(true); }

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	public void ResetToBeginning()
	{
		factor = direction < 0f ? 1f : 0f;
		Sample(factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

/// <summary>Fades the widget on its object, or its SpriteRenderer.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float f)
	{
		float a = Mathf.Lerp(from, to, f);
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = a;
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		if (sr != null) { Color c = sr.color; c.a = a; sr.color = c; }
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float f)
	{
		Color c = Color.Lerp(from, to, f);
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = c;
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		if (sr != null) sr.color = c;
	}
}
