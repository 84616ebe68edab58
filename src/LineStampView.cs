using UnityEngine;

/// <summary>
/// タイトルのLINEスタンプ紹介
/// </summary>
public class LineStampView : MonoBehaviour
{
	[SerializeField]
	GameObject body;

	/// <summary>
	/// Show and Hide only toggle body, so a second call in a row changes nothing.
	/// </summary>
	public void Show()
	{
		body.SetActive(true);
	}

	public void Hide()
	{
		body.SetActive(false);
	}
}
