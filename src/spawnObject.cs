/*
 * Spawns a copy of a prefab at a fixed world position when the player enters this trigger, ignores
 * further entries until waitSeconds counts down, and pins the object to its starting local
 * position every frame.
 */
using UnityEngine;

public class spawnObject : MonoBehaviour {

	public Vector3 spawnPosition ;
	public GameObject ObjectToBeSpawned ;
	public float waitSeconds = 3;
	
	private bool waitForNextInstantiate = false;
	private Vector3 localPosition;
	private float waitTime;


	void Start () {
		localPosition = transform.localPosition;
		waitTime = waitSeconds;
	}
	
	
	void OnTriggerEnter2D (Collider2D _coll) {
		if (!waitForNextInstantiate && _coll.tag == "Player") {
			Instantiate(ObjectToBeSpawned, spawnPosition, Quaternion.identity);
			waitForNextInstantiate = true;
		}
	}
	
	void Update() {
		transform.localPosition = localPosition;
		if (waitForNextInstantiate) {
			waitSeconds -= Time.deltaTime;
			if (waitSeconds < 0) {
				waitForNextInstantiate = false;
				// Adding the wait time back keeps any overshoot: with 3 seconds and -0.02 left,
				// the next wait is 2.98 seconds.
				waitSeconds += waitTime;
			}
		}
	}
	
}
