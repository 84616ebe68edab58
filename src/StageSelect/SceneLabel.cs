/*
 * Runs one stage button on the select screen. Init takes the stage number from the GameObject
 * name, reads the "_解放" and "_クリア" PlayerPrefs flags written by the stage managers, enables or
 * grays out the button, and shows a flower for a cleared stage. OnScene then loads the matching
 * scene. Init must run first, because IsCollider needs the object that Init caches.
 */
using UnityEngine;

namespace StageSelect
{
	public class SceneLabel : MonoBehaviour 
	{
		int stagenumber;

		[SerializeField]
		private UILabel number_label;
		[SerializeField]
		private GameObject grayfilter;
		[SerializeField]
		private GameObject flower;
		private GameObject cache_gameobj;

		public int Number
		{
			get { return stagenumber; }
			private set { stagenumber = value; }
		}

		public bool IsCollider
		{
			get
			{
				if(cache_gameobj.collider2D != null)
					return cache_gameobj.collider2D.enabled;
				return false;
			}
			set 
			{ 
				if(cache_gameobj.collider2D != null)
				{
					cache_gameobj.collider2D.enabled = value;
					// The gray filter is the inverse of the collider, so a tappable button never
					// shows it.
					grayfilter.SetActive(!value);
				}
			}
		}

		public void Init()
		{
			cache_gameobj = gameObject;
			int number = 0;
			// For example, "Stage07" becomes "07" and parses to 7. A name that does not parse
			// leaves 0, which OnScene ignores.
			string name = cache_gameobj.name.Replace("Stage", string.Empty);
			int.TryParse(name, out number);
			Number = number;
			number_label.text = Number.ToString();
			
			var releasetag = PublicMethod.StringBuild("ステージ", number, "_解放");
			var release = PlayerPrefs.GetInt(releasetag, 0) == 1;
			IsCollider = release;

			var cleartag = PublicMethod.StringBuild("ステージ", number, "_クリア");
			var clear = PlayerPrefs.GetInt(cleartag, 0) == 1;
			flower.SetActive(clear);

			if (!release)
			{
				var sprite = cache_gameobj.GetComponent<UISprite>();
				var sprite2d = cache_gameobj.GetComponent<UI2DSprite>();
				if (sprite != null)
					sprite.SetColor(Color.gray);
				else if (sprite2d != null)
					sprite2d.SetColor(Color.gray);
				number_label.color = Color.gray;
			}
		}

		public void OnScene()
		{
			//ステージ1以上のとき
			if (Number >= 1)
			{
				AudioController.Play("タップ");
				// The number is zero-padded, so 7 loads "Stage07".
				var scene = PublicMethod.StringBuild("Stage", Number.ToString("d2"));
				FadeManager.SetColor(Color.white);
				StartCoroutine(Singleton<FadeManager>.Instance.Darkly(scene, 0.25f));
			}
		}
	}
}
