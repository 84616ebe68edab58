/*
 * Component with an empty Start and no other members; it has no behaviour.
 */
using UnityEngine;

public class TweenObj : MonoBehaviour {

	void Start () {

	}


}
