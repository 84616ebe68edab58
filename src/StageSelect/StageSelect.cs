/*
 * Builds the stage select list when the scene starts. Stage 1 is always marked released, the stage
 * 1 label is set up, and it is cloned for each stage from 2 to MaxSceneCount. Each clone is named
 * StageNN so SceneLabel.Init can read its number. The grid is then repositioned and the screen
 * fades in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace StageSelect 
{
	public class StageSelect : MonoBehaviour
	{
		[SerializeField]
		private Transform stage;
		[SerializeField]
		private SceneLabel stage01;

		private UIGrid button_grid;
		private List<SceneLabel> stagelist = new List<SceneLabel>();

		private void Awake()
		{
			button_grid = stage.GetComponent<UIGrid>();
		}

		private IEnumerator Start()
		{
			FadeManager.LoadingStart();
			
			Init();

			FadeManager.LoadingStop();

			//画面をフェードインさせる
			yield return StartCoroutine(Singleton<FadeManager>.Instance.Brightly(0.5f));
		}

		private void Init()
		{
			//シーン情報の初期化
			SceneManager.Init();

			//ステージ1の解放フラグを立てておく
			if (!PlayerPrefs.HasKey("ステージ1_解放"))
			{
				PlayerPrefs.SetInt("ステージ1_解放", 1);
			}

			//ステージ１のもろもろをセットアップ
			stage01.Init();
			stagelist.Add(stage01);

			//ステージ２以降を設置していく
			for (int i = 2; i <= SceneManager.MaxSceneCount; i++)
			{
				//複製して、ステージ数の名前に変え、自身の子に置いておく
				var add = NGUITools.AddChild(stage.gameObject, stage01.gameObject);
				var addlabel = add.GetComponent<SceneLabel>();
				// The name must be set before addlabel.Init, because Init parses the stage number
				// from it.
				add.name = PublicMethod.StringBuild("Stage", i.ToString("d2"));
				addlabel.Init();
				if (!stagelist.Contains(addlabel))
				{
					stagelist.Add(addlabel);
				}
			}

			//きちんと整列させておく
			button_grid.Reposition();
		}

		public void OnTitle()
		{
			AudioController.Play("タップ");
			FadeManager.SetColor(Color.white);
			StartCoroutine(Singleton<FadeManager>.Instance.Darkly("Title", 0.5f));
		}
	}
}
