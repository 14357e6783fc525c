// The start, standing in for Unity's player: builds each level's objects in code and runs one frame per line of standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host {
	public static List<Component> objects;
	static bool started;

	public static void Main () {
		HighscoreServer.Start (8765);
		Load (0);
		string line;
		while (!Application.quit && (line = Console.ReadLine ()) != null)
			Frame (line);
	}

	public static void Load (int level) {
		Application.loadedLevel = level;
		Application.next = null;
		Camera.level = new Camera ();
		objects = new List<Component> { Camera.level, new Menu {
			restartButton = new Texture2D { name = "restart" },
			creditScreens = new [] { new Texture2D { name = "credits" }, new Texture2D { name = "thanks" } },
			exitMessages = Enumerable.Range (1, 5).Select (i => "Level " + i + " cleared!").ToArray ()
		}, new Score () };
		if (level > 0)
			objects.AddRange (new Component [] { new PlayerControl { name = "player", tag = "Player" }, new LevelExit { name = "exit" },
				new spawnObject { name = "spawner", spawnPosition = new Vector3 (5, 1, 0), ObjectToBeSpawned = new GameObject { name = "trap", tag = "Enemy" } } });
		started = false;
		Send ("OnLevelWasLoaded");
	}

	public static void Frame (string line) {
		Console.WriteLine ("--- level " + Application.loadedLevel);
		var w = line.Split (' ');
		Input.clicked = line;
		Input.typed = w [0] == "type" ? line.Substring (5) : null;
		Input.anyKeyDown = line == "key";
		Input.mouseUp = w [0] == "mouse";
		if (Input.mouseUp)
			Input.mousePosition = new Vector3 (float.Parse (w [1]), float.Parse (w [2]), 0);
		// Each frame lasts a fixed 1/64 second, or the seconds a wait line gives, unlike Unity's
		// measured frame time.
		Time.deltaTime = w [0] == "wait" ? float.Parse (w [1]) : 1 / 64f;
		var running = MonoBehaviour.running.ToArray ();
		if (!started)
			Send ("Start");
		started = true;
		Send ("Update");
		if (w [0] == "enter")
			Send (objects.Find (o => o.name == w [1]), "OnTriggerEnter2D", new Collider2D { tag = w [2] });
		Send ("OnGUI");
		if (GUILayout.open != 0)
			Console.WriteLine ("GUI Error: " + GUILayout.open + " layout groups left open");
		GUILayout.open = 0;
		foreach (var e in running)
			if (!e.MoveNext ())
				MonoBehaviour.running.Remove (e);
		if (Application.next != null)
			Load (Application.next.Value);
	}

	static void Send (string message) {
		foreach (var o in objects)
			Send (o, message);
	}

	static void Send (Component o, string message, params object[] args) {
		// Only non-public methods are found, so a public Update would never run, unlike Unity,
		// which calls it at any access level.
		o?.GetType ().GetMethod (message, BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke (o, args);
	}
}
