/*
 * Shows tutorial pages one at a time, each tap hiding the current page and showing the next.
 */
using System.Collections.Generic;
using UnityEngine;

namespace App.UI
{
	/// <summary>
	/// 遊び方の説明ページ
	/// 最後のページを送ったら閉じて BaseGameManager.TutorialFinish を呼ぶ。
	/// </summary>
	public class Tutorial : MonoBehaviour
	{
		//説明全体（背景でタップを止める）
		[SerializeField]
		GameObject body;
		//ページ
		[SerializeField]
		List<GameObject> pages;

		int page;

		/// <summary>
		/// 説明を出す（1ページ目から）
		/// </summary>
		public bool IsPageActive
		{
			get { return body.activeSelf; }
			set
			{
				// Setting either true or false resets to the first page, so the next opening
				// starts there.
				page = 0;
				for (int i = 0; i < pages.Count; i++)
				{
					pages[i].SetActive(i == 0);
				}
				body.SetActive(value);
			}
		}

		/// <summary>
		/// 次のページへ（最後なら終了）
		/// </summary>
		public void OnNext()
		{
			AudioController.Play("タップ");
			page++;
			// With no pages, the first tap already finishes.
			if (page < pages.Count)
			{
				pages[page - 1].SetActive(false);
				pages[page].SetActive(true);
				return;
			}

			IsPageActive = false;
			if (BaseGameManager.Instance != null)
			{
				BaseGameManager.Instance.TutorialFinish();
			}
		}
	}
}
