/*
 * Counts play time and deaths in static fields, so the counts outlive level reloads. Time and
 * deaths are zeroed only when a Score starts at level 0, and saveScore freezes the time that
 * getScore reports.
 */
using UnityEngine;

public class Score : MonoBehaviour {

	private static float time = 0;
	private static float savedTime = 0;
	private static int deaths = 0;

	public static float getScore {
		get { return savedTime; }
	}

	public static int getdeaths {
		get { return deaths; }
	}

	void Start () {
		if (Application.loadedLevel == 0) {
			time = 0;
			deaths = 0;
		}
	}

	void Update () {
		if (Application.loadedLevel != 0) {
			time += Time.deltaTime;
		}
	}

	public static void saveScore () {
		savedTime = time;
	}

	public static void countDie () {
		deaths++;
	}
}
