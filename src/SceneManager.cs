/*
 * Tracks where the loaded scene sits in the scene list from GameDataExtension. The static
 * constructor loads the settings and creates a persistent SceneManager object before first use.
 * Init must be called after each scene load to refresh NowSceneName and NowSceneID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SceneManager : MonoBehaviour {

	private static readonly MonoBehaviour mMonoBehaviour;
	private static List<string> data;

	public static int MaxSceneCount { get; private set; }

	public static int NowSceneID { get; private set; }

	public static string FirstSceneName { get { return _FirstSceneName (); } }

	public static string NowSceneName { get; private set; }

	public static string NextSceneName { get { return _NextSceneName (); } }

	static SceneManager() {
		var go = new GameObject("SceneManager");
		mMonoBehaviour = go.AddComponent<SceneManager>();
		DontDestroyOnLoad(go);
		GameDataExtension.LoadSetting ();
		data = GameDataExtension.Data.SceneList;
	}

	public static void Init() {
		NowSceneName = Application.loadedLevelName;
		// -1 means the loaded scene is not in the list, and NextSceneName then returns "None".
		NowSceneID = -1;
		MaxSceneCount = data.Count;
		for (int i = 0; i < data.Count; i++) {
			if(data[i] == NowSceneName) {
				NowSceneID = i;
				break;
			}
		}
	}

	static string _FirstSceneName() {
		string name = "Title";
		// An empty list falls back to "Title".
		if (data.Count > 0) {
			name = data [0];
		}
		return name;
	}

	static string _NextSceneName() {
		string name = "None";
		int next = NowSceneID + 1;
		// At the last entry, next equals data.Count, so "None" is returned here as well.
		if (data.Count > 0 && NowSceneID >= 0 && next < data.Count) {
			name = data [next];
		}
		return name;
	}

}
