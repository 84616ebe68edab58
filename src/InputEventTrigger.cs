/*
 * Tracks the pointer in a static property and shows a tap effect that hides itself 0.3 seconds
 * after the latest tap. UITapPoint is the raw mouse position in screen pixels, refreshed every
 * frame by Update and on demand by IsUIObject.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// タップ位置とタップのエフェクト
/// </summary>
public class InputEventTrigger : MonoBehaviour
{
	//タップした時のエフェクト
	[SerializeField]
	GameObject effect;

	//UI上のタップ位置（毎フレームとIsUIObjectで更新）
	public static Vector3 UITapPoint { get; private set; }

	void Update()
	{
		UITapPoint = Input.mousePosition;
	}

	/// <summary>
	/// 今タップしている位置をUI上の位置として取る
	/// </summary>
	public void IsUIObject()
	{
		UITapPoint = Input.mousePosition;
	}

	/// <summary>
	/// タップした位置にエフェクトを出す
	/// </summary>
	public void TapEffect()
	{
		effect.transform.position = Input.mousePosition;
		effect.SetActive(true);
		// Stopping by name before starting restarts the 0.3 second timer, so rapid taps keep the
		// effect up until 0.3 s after the last one. Both calls use the string form because
		// StopCoroutine by name only stops coroutines that were started by name.
		StopCoroutine("IEffectEnd");
		StartCoroutine("IEffectEnd");
	}

	IEnumerator IEffectEnd()
	{
		yield return new WaitForSeconds(0.3f);
		effect.SetActive(false);
	}
}
