using UnityEngine;

/// <summary>
/// NGUI用の拡張メソッド
/// </summary>
public static class NGUIExtention
{
	/// <summary>
	/// コンポーネントのついたゲームオブジェクトの表示切り替え
	/// </summary>
	public static void SetActive(this Component component, bool active)
	{
		component.gameObject.SetActive(active);
	}

	/// <summary>
	/// ウィジェットの色を変える
	/// </summary>
	public static void SetColor(this UIWidget widget, Color color)
	{
		widget.color = color;
	}
}
