using UnityEngine;

/// <summary>
/// タイトルに出す自社アプリのパッケージ紹介
/// 広告ありの時、アプリを起動してから閉じるまで出す。
/// </summary>
public class ActPackage : MonoBehaviour
{
	[SerializeField]
	GameObject body;

	//アプリを起動してから閉じたかどうか
	static bool isclosed;

	public bool EnableDisplay()
	{
		return AdManager.IsAd && !isclosed;
	}

	public void Display()
	{
		body.SetActive(true);
		Engine.Print("[広告] パッケージ紹介を表示");
	}

	public void Close()
	{
		isclosed = true;
		body.SetActive(false);
	}
}
