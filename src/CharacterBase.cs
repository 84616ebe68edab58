/*
 * Shows or hides a speaker's face sprite and name plate for one dialogue line. PlateChange reads
 * the line's plate name, face and plate type. When the name is empty or "無" it hides everything;
 * otherwise it strips the bracket markers from the name and picks a face sprite from the result
 * plus a face variant. The option sprite, and in stage 23 a flag on GameManager23, depend on
 * SceneManager.NowSceneID and Session flags. The name plate is filled last: "？？？(" names show as
 * "？？？" and "無(" names get no plate.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using System;

public class CharacterBase : MonoBehaviour {

	[SerializeField] UISprite character;
	[SerializeField] UISprite option;
	[SerializeField] TextPlate.NamePlate nameplate;

	GameObject cache_gameobj;

	GameManager23 game23 = null;

	Dictionary<string, Sprite> facelist = new Dictionary<string, Sprite>();

	public bool IsActive { get { return CacheGameObj.activeSelf; } set { CacheGameObj.SetActive(value); } }
	/// <summary>
	/// Caches gameObject on first read; IsActive and every show or hide go through this cached
	/// reference.
	/// </summary>
	public GameObject CacheGameObj { get { if(cache_gameobj == null) { cache_gameobj = this.gameObject; } return cache_gameobj; } }

	public TextPlate.NamePlate Nameplate { get { return nameplate; } }

	public bool IsOption { get { return option.cachedGameObject.activeSelf; } set { option.SetActive(value); } }

	public void Init() {
		IsActive = false;
		nameplate.Init();
	}

	//キャラ色変更
	public void CharacterColor(bool dark) {

	}

	public void PlateActive(bool active) {
		// Can only turn an active character off or leave it on; an inactive one is never shown by
		// this call.
		if(IsActive) { IsActive = active; }
	}

	//プレート色変更
	public void PlateColor(bool dark) {

	}


	public void PlateChange(TextData.Data.Content.Line linedeta) {

		string name = linedeta.platename;
		string face = linedeta.face;
		TextPlate.PointType pointtype = linedeta.pointtype;
		TextPlate.PlateType platetype = linedeta.platetype;

		//キャラ消す
		if (string.IsNullOrEmpty(name) || name == "無") {
			IsActive = false;
			nameplate.Init();
			return;
		}

		// A Name-type plate shows only the name, so the face sprite is hidden and the whole face
		// block below is skipped.
		bool nameonly = (platetype == TextPlate.PlateType.Name);
		IsActive = !nameonly;

		//キャラクター表示
		if (IsActive) {

			//色決定
			PlateColor(false);

			//顔で変化するキャラクター名
			string nameface = name;
			// Removing both markers turns "？？？(ぼく)" into "ぼく", so a masked name still selects the
			// same face and option rules as the plain name.
			if (nameface.Contains("？？？(")) {
				nameface = nameface.MultipleReplace(string.Empty, new string[]{ "？？？(", ")" });
			}
			else if(nameface.Contains("無(")) {
				nameface = nameface.MultipleReplace(string.Empty, new string[] { "無(", ")" });
			}

			//ボクのオプション表示
			//(13→応接間以降、14→購買部以降)
			if ((SceneManager.NowSceneID + 1) >= 14 && Session.GetBoolean("マフラー巻いた", false)) {
				option.SetActive(nameface == "ぼく");
			}
			//(15以降)
			else if((SceneManager.NowSceneID + 1) >= 15) {

				bool flag_option = false;

				if(Singleton<StageGroup>.Instance != null) {
					// Without a StageGroup instance, flag_option stays false and the option is
					// hidden.
					flag_option = (Singleton<StageGroup>.Instance.Location.Contains("店") && (nameface == "ぼく"));
				}

				option.SetActive(flag_option);

				//23ステージでフード挿しとるかどうか送信
				if(Session.GetBoolean("りんご食べた", false) && (SceneManager.NowSceneID + 1) == 23) {
					if(game23 == null) {
						// The component is looked up once and cached; a null result is looked up
						// again on the next call.
						game23 = Singleton<BaseGameManager>.Instance.GetComponent<GameManager23>();
					}

					if(game23 != null) {
						game23.IsWindowFood = (nameface == "ぼく");
					}

				}

			}

			//顔差分のあるキャラ
			if (nameface == "おかあちゃん") {
				// Face "おきてる" selects variant 1 and any other face selects variant 2, giving for
				// example the sprite name "顔(おかあちゃん1)".
				nameface = "おかあちゃん" + (face == "おきてる" ? 1 : 2);
			}
			else if (nameface == "さかなやさん") {
				nameface = "さかなやさん" + (face == "マスク" ? 2 : 1);
			}

			//表示
			character.spriteName = "顔(" + nameface + ")";
			character.MakePixelPerfect();

		}

		//名前にカッコがついていたら削る
		if (name.Contains("無(")) { return; }
		if (name.Contains("？？？(")) { name = "？？？"; }

		//キャラ名通常表示
		nameplate.IsActive = true;
		nameplate.NameLabel = name;
		nameplate.PlateColor(false);

	}

}
