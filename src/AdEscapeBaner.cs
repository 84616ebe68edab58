/*
 * Shows and hides the title's escape game banner by switching its body object on and off.
 */
using UnityEngine;

/// <summary>
/// タイトルの脱出ゲーム紹介バナー
/// </summary>
public class AdEscapeBaner : MonoBehaviour
{
	[SerializeField]
	GameObject body;

	public void Show()
	{
		body.SetActive(true);
	}

	public void Hide()
	{
		body.SetActive(false);
	}
}
