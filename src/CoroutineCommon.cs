/*
 * Lets static code run an action after a delay by starting coroutines on one hidden MonoBehaviour,
 * created on first use. The runner's object survives scene loads, so a pending wait still fires
 * after the scene changes.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// MonoBehaviourが無いところから使うコルーチン
/// </summary>
public static class CoroutineCommon
{
	//コルーチンを動かすためのオブジェクト（シーンをまたいで残す）
	private class Runner : MonoBehaviour { }

	private static Runner runner;

	/// <summary>
	/// 指定秒数待ってから処理する
	/// </summary>
	public static void CallWaitForSeconds(float seconds, Action action)
	{
		// Unity's == null is also true for a destroyed component, so a destroyed runner is
		// replaced by a new one.
		if (runner == null)
		{
			GameObject go = new GameObject("CoroutineCommon");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
		}
		runner.StartCoroutine(IWait(seconds, action));
	}

	private static IEnumerator IWait(float seconds, Action action)
	{
		// WaitForSeconds counts scaled time, so Time.timeScale stretches or pauses the delay.
		yield return new WaitForSeconds(seconds);
		action();
	}
}
