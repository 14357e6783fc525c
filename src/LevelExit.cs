/*
 * Sets the static complete flag when a Player-tagged collider enters.
 */
using UnityEngine;

public class LevelExit : MonoBehaviour {

	public static bool complete = false;

	void OnTriggerEnter2D (Collider2D _coll) {
		if (_coll.tag == "Player") {
			complete = true;
		}
	}
}
