/*
 * Drives every on-screen menu with Unity's immediate-mode GUI. OnGUI runs on each GUI pass and
 * picks one screen from the static gameStarted flag, the three show flags, and state held by other
 * classes (PlayerControl.died, LevelExit.complete). Before a game starts it draws the main menu,
 * the highscore table or the credits; during play it draws a restart button, the level-complete
 * box or the game-over panel. Coroutines fetch highscores and submit scores over WWW, filling the
 * users, scores and death arrays or setting scoreSubmit when the request finishes.
 */
using UnityEngine;
using System.Collections;
using System;
using SimpleJSON;

public class Menu : MonoBehaviour {
	
	public Texture2D[] creditScreens;
	/// <summary>
	/// Index into creditScreens: 0 is the first screen, which any key press leaves for 1, the
	/// screen that holds the Back button.
	/// </summary>
	private int creditIndex = 0;
	
	private Vector2 scrollPosition = Vector2.zero;
	
	private bool showScore   = false;
	private bool showLevels  = false;
	private bool showCredits = false;
	
	private bool scoreSubmit = false;
	private bool submitFailed = false;
	
	private string userName = string.Empty;
	
	/// <summary>
	/// Static, so it holds across scene loads; it selects between the menu screens and the in-game
	/// overlay.
	/// </summary>
	public static bool gameStarted {
		get; 
		private set;
	}
	
	string[] users;
	string[] scores;
	string[] death;
	
	public string[] exitMessages;
	/// <summary>
	/// Static, so the messages stored while scene 0 starts stay readable in the level scenes.
	/// </summary>
	static string[] levelComplete;
	
	public Texture2D restartButton;
	private Rect restartRect;
	private bool exitChosen = false;
	
	/// <summary>
	/// Runs after each scene load: it clears the level-complete flag so the new scene starts in
	/// play, and a load of scene 0 sends OnGUI back to the main menu.
	/// </summary>
	void OnLevelWasLoaded () {
		LevelExit.complete = false;
		if (Application.loadedLevel == 0) {
			gameStarted = false;
		}
	}
	
	void Start () {
		// The restart button is drawn at 19% of its texture size in the bottom-left corner; a
		// 200x200 texture gives a 38x38 rect at y = Screen.height - 38.
		restartRect = new Rect (
		                       0,
		                       Screen.height - restartButton.height * 0.19f,
		                       restartButton.width * 0.19f,
		                       restartButton.height * 0.19f);
		
		if (Application.loadedLevel == 0)
			levelComplete = exitMessages;
	}
	
	void OnGUI () {
		if (!gameStarted) {
			// With no sub-screen flag set the main menu is drawn; the else-if chain lets only one
			// button act per pass.
			if (showCredits == false && showLevels == false && showScore == false) {
				GUI.skin.box.fontStyle = FontStyle.Bold;
				GUILayout.BeginArea (new Rect (0, 0, Screen.width, Screen.height));
				GUI.Box (
					new Rect (0, 0, Screen.width, Screen.height),
				         "Main Menu"
				         );
				GUILayout.Space (50);
				GUILayout.BeginHorizontal ();
				// Centres the 100-pixel-wide button column by putting its left edge 50 pixels left
				// of the middle.
				GUILayout.Space (0.5f * Screen.width - 50);
				GUILayout.BeginVertical ();
				if (GUILayout.Button ("Start Game", GUILayout.Width (100), GUILayout.Height (50))) {
					Application.LoadLevel (1);
					gameStarted = true;
				} else if (GUILayout.Button ("Highscore", GUILayout.Width (100), GUILayout.Height (50))) {
					showScore = true;
					// The table stays empty until the coroutine finishes and fills the arrays.
					StartCoroutine ("GetScores");
				} else if (GUILayout.Button ("Credits", GUILayout.Width (100), GUILayout.Height (50))) {
					showCredits = true;
				} else if (GUILayout.Button ("Exit", GUILayout.Width (100), GUILayout.Height (50))) {
					Application.Quit ();
				}
				
				GUILayout.EndVertical ();
				GUILayout.EndHorizontal ();
				GUILayout.EndArea ();
				
			} else if (showScore == true) {
				ShowScore ();
			} else if (showCredits == true) {
				ShowCredits ();
			}
		} else {
			// Game over covers both a player death and choosing Exit on the level-complete box.
			if (PlayerControl.died || exitChosen) {
				ShowGameOver ();
			} else if (LevelExit.complete == false) {
				GUI.DrawTexture (restartRect, restartButton);
				// GUI rects use a top-left origin while Input.mousePosition uses bottom-left, so y
				// is flipped before the hit test.
				if (restartRect.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y))) {
					if (Input.GetMouseButtonUp (0)) {
						Application.LoadLevel (Application.loadedLevel);
					}
				}
			} else if (LevelExit.complete == true) {
				ShowExitNotification ();
			}
		}
	}
	
	void ShowScore () {
		GUI.skin.box.fontStyle = FontStyle.Bold;
		GUILayout.BeginArea (new Rect (0, 0, Screen.width, Screen.height));
		GUI.Box (
			new Rect (0, 0, Screen.width, Screen.height),
		         "Highscores"
		         );
		GUILayout.Space (50);
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("Name:");
		GUILayout.Label ("Time:");
		GUILayout.Label ("Death:");
		GUILayout.EndHorizontal ();
		
		// scrollPosition is kept between passes so the table holds its scroll offset.
		scrollPosition = GUILayout.BeginScrollView (scrollPosition);
		
		// scores stays null until GetScores has run; the coroutine fills all three arrays with the
		// same length.
		if (scores != null) {
			for (int i = 0; i < users.Length; i++) {
				GUILayout.BeginHorizontal ();
				GUILayout.Label (users [i]);
				GUILayout.Label (scores [i]);
				GUILayout.Label (death [i]);
				GUILayout.EndHorizontal ();
			}
		}
		
		GUILayout.EndScrollView ();
		
		GUILayout.BeginHorizontal ();
		GUILayout.Space (0.5f * Screen.width - 50);
		GUILayout.BeginVertical ();
		if (GUILayout.Button ("Back", GUILayout.Width (100), GUILayout.Height (50))) {
			showScore = false;
		}
		GUILayout.EndVertical ();
		GUILayout.EndHorizontal ();
		GUILayout.EndArea ();
	}
	
	void ShowGameOver () {
		GUI.skin.box.fontStyle = FontStyle.Bold;
		// Camera.main finds only an enabled camera tagged MainCamera, so once this block disables
		// it the save is not repeated on later passes.
		if (Camera.main != null) {
			Score.saveScore ();
			Camera.main.enabled = false;
		}
		GUILayout.BeginArea (new Rect (0, 0, Screen.width, Screen.height));
		GUI.Box (
			new Rect (0, 0, Screen.width, Screen.height),
		         "Game Over"
		         );
		GUILayout.Space (50);
		GUILayout.BeginHorizontal ();
		GUILayout.Space (0.5f * Screen.width - 50);
		GUILayout.BeginVertical ();
		
		GUILayout.Label ("Your time: " + Score.getScore);
		GUILayout.Label ("Retries: " + Score.getdeaths);
		GUILayout.BeginHorizontal ();
		GUILayout.Label ("Your name: ");
		// After a successful submit the name field becomes a label and Retry is hidden.
		if (!scoreSubmit) {
			userName = GUILayout.TextField (userName, GUILayout.Width (100));
			if (GUILayout.Button ("Submit")) {
				if (userName != string.Empty) {
					StartCoroutine ("Submit");
				} else {
					// An empty name is not sent; submitFailed shows the warning below.
					submitFailed = true;
				}
			}
		} else {
			GUILayout.Label (userName);
		}
		GUILayout.EndHorizontal ();

		if (submitFailed == true) {
			GUILayout.Label("You must enter a name!");
		}
		
		if (!scoreSubmit) {
			if (GUILayout.Button ("Retry")) {
				Application.LoadLevel (Application.loadedLevel);
				Score.countDie ();
			}
		}
			
		if (GUILayout.Button ("Exit")) {
			// Clears the flag at once so the main menu draws; OnLevelWasLoaded also clears it when
			// scene 0 loads.
			gameStarted = false;
			Application.LoadLevel (0);
		}
		
		GUILayout.EndVertical ();
		GUILayout.EndHorizontal ();
		GUILayout.EndArea ();
	}
	
	void ShowExitNotification () {
		GUI.skin.box.fontStyle = FontStyle.Bold;
		GUILayout.BeginArea (new Rect (Screen.width * 0.2f, 0, Screen.width * 0.6f, Screen.height * 0.6f));
		GUI.Box (
			new Rect (0, 0, Screen.width * 0.6f, Screen.height * 0.6f),
		         "Level Complete"
		         );
		GUILayout.Space (50);
		GUILayout.BeginHorizontal ();
		GUILayout.Space (20);
		// Scene 1 is the first level, so scene n shows levelComplete[n - 1]; scene 3 shows the
		// third message.
		GUILayout.Label (levelComplete [Application.loadedLevel - 1]);
		GUILayout.EndHorizontal ();
		GUILayout.Space (50);
	
		GUILayout.BeginHorizontal ();
		if (GUILayout.Button ("Exit")) {
			// Sets exitChosen so the next pass shows the game-over panel, where the score can be
			// submitted.
			exitChosen = true;
		} else if (Application.loadedLevel != 5) {	
			if (GUILayout.Button ("Next Level")) {
				Application.LoadLevel (Application.loadedLevel + 1);
			}
		}
		GUILayout.EndHorizontal ();
		GUILayout.EndArea ();
	}
	
	void ShowCredits () {
		
		// The key press that leaves screen 0 returns before drawing, so screen 1 first appears on
		// the next pass.
		if (creditIndex == 0 && Input.anyKeyDown) {
			creditIndex = 1;
			return;
		}
		
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), creditScreens [creditIndex]);
		// Back exists only on screen 1; it resets creditIndex so the credits start at screen 0
		// next time.
		if (creditIndex == 1 && GUI.Button (new Rect (0.5f * Screen.width - 50, 0.6f * Screen.height, 100, 50), "Back")) {
			showCredits = false;
			creditIndex = 0;
		}
	}
	
	IEnumerator Submit () {
		// Sends the URL-escaped name, the time and the retry count as query parameters.
		WWW www = new WWW ("highscore.example/query.php?action=set&username=" + WWW.EscapeURL (userName) + "&score=" + Score.getScore + "&death=" + Score.getdeaths);
		yield return www;
		// scoreSubmit is set only when the request reports no error, so a failed request leaves
		// the form up to try again.
		if (www.error == null) {
			scoreSubmit = true;
		}
	}
	
	IEnumerator GetScores () {
		WWW www = new WWW ("highscore.example/query.php?action=get");
		yield return www;
		// The response is read as a JSON array of objects with username, score and death fields,
		// each copied to the same index in its own array.
		var N = JSON.Parse (www.text); 
		users = new string[N.Count];
		scores = new string[N.Count];   
		death = new string[N.Count];
		for (int i = 0; i < N.Count; i++) {
			users [i] = N [i] ["username"];
			scores [i] = N [i] ["score"];
			death [i] = N [i] ["death"];
		}
	}
}
