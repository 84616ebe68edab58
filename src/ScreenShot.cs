using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 画面の撮影と共有用の画像
/// 描画するものが無いので撮った画像は画面の大きさの白紙になる。
/// </summary>
public static class ScreenShot
{
	/// <summary>
	/// 長い辺をsizeにした大きさの画像
	/// </summary>
	static Texture2D Capture(int size)
	{
		float scale = (float)size / Mathf.Max(Screen.width, Screen.height);
		return new Texture2D((int)(Screen.width * scale), (int)(Screen.height * scale));
	}

	/// <summary>
	/// 共有用の画像を用意する（今の画面を共有する時に撮るので、フレームの終わりを待つだけ）
	/// </summary>
	public static IEnumerator IDLShareImg()
	{
		yield return null;
	}

	/// <summary>
	/// フレームの描画が終わってから撮影する
	/// </summary>
	public static IEnumerator ITakeScreenShot(Action onTaken, int size)
	{
		yield return null;
		onTaken();
	}

	/// <summary>
	/// 撮った画像を指定した大きさで読み込む
	/// </summary>
	public static Texture LoadScreenShot(int size)
	{
		return Capture(size);
	}
}
