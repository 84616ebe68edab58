/*
 * Keeps its GameObject alive across scene loads until Destroiy is called.
 */
using UnityEngine;

public class DontDestroyObj : MonoBehaviour {

	void Start () {
		DontDestroyOnLoad (this.gameObject);
	}

	public void Destroiy() {
		Destroy (this.gameObject);
	}

}
