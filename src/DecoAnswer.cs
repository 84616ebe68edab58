/*
 * Flashes a pair of decoration sprites for a right or wrong answer and restores them after 0.25
 * seconds. Start records each sprite's original name, which Init writes back.
 */
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DecoAnswer : MonoBehaviour {

	[SerializeField]
	List<UISprite> decos;

	List<string> deco_names = new List<string>();

	void Start () {
		deco_names = decos.Select(item => item.spriteName).ToList();
		Init ();
	}

	public void Init() {
		for(int i = 0; i < decos.Count; i++) {
			decos[i].spriteName = deco_names[i];
		}
	}

	public void Play(bool isanswer) {
		Init ();
		StopCoroutine ("IWait");
		// A correct answer switches decos[1] to "_on" and decos[0] to "_off", and a wrong answer
		// does the reverse. Stopping IWait first keeps an earlier timer from cutting the new flash
		// short.
		int i = isanswer ? 1 : 0;
		int j = isanswer ? 0 : 1;
		decos[i].spriteName = deco_names[i].Replace ("_off", "_on");
		decos[j].spriteName = deco_names[j].Replace ("_on", "_off");
		StartCoroutine ("IWait");
	}

	IEnumerator IWait() {
		yield return new WaitForSeconds (0.25f);
		Init ();
	}

}
