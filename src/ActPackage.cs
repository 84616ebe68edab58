/*
 * Shows the title's package promotion only while ads are on and it has not been closed in this
 * session. Close records the closing in Session, so EnableDisplay answers false until the session
 * data is cleared.
 */
using UnityEngine;

/// <summary>
/// タイトルに出す自社アプリのパッケージ紹介
/// 広告ありの時、閉じるまで出す（ステージを遊ぶとまた出る）。
/// </summary>
public class ActPackage : MonoBehaviour
{
	[SerializeField]
	GameObject body;

	public bool EnableDisplay()
	{
		return AdManager.IsAd && !Session.GetBoolean("パッケージを閉じた");
	}

	public void Display()
	{
		body.SetActive(true);
		Engine.Print("[広告] パッケージ紹介を表示");
	}

	public void Close()
	{
		Session.SetBoolean("パッケージを閉じた", true);
		body.SetActive(false);
	}
}
