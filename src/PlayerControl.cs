/*
 * Resets static died on Start; an Enemy-tagged collider entering sets it.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {

	public static bool died = false;

	void Start () {
		died = false;
	}

	void OnTriggerEnter2D (Collider2D _coll) {
		if (_coll.tag == "Enemy") {
			died = true;
		}
	}
}
