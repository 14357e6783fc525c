// Stand-in for the Unity engine: only what the game's scripts and Host call. The screen is the console, one line per thing drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		/// <summary>
		/// Returns the very object passed and only prints its name and position, whereas Unity's
		/// Instantiate returns a new clone placed there.
		/// </summary>
		public static Object Instantiate (Object o, Vector3 p, Quaternion q) { Console.WriteLine ("Instantiate " + o.name + " at " + p.x + ", " + p.y + ", " + p.z); return o; }
	}
	public class Component : Object { public string tag; public Transform transform = new Transform (); }
	public class Transform { public Vector3 localPosition; }
	public class GameObject : Component {}
	public class Collider2D : Component {}
	public class Camera : Component {
		public bool enabled = true;
		public static Camera level;
		public static Camera main => level != null && level.enabled ? level : null;
	}
	public class MonoBehaviour : Component {
		public static List<IEnumerator> running = new List<IEnumerator> ();
		public void StartCoroutine (string method) {
			var e = (IEnumerator)GetType ().GetMethod (method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke (this, null);
			// Current is never read, so whatever a coroutine yields, it resumes on the next frame,
			// whereas Unity waits for yield instructions such as WaitForSeconds.
			if (e.MoveNext ()) running.Add (e);
		}
	}
	public class Texture2D : Object { public int width = 100, height = 100; }
	public struct Vector2 { public float x, y; public static Vector2 zero; public Vector2 (float x, float y) { this.x = x; this.y = y; } }
	public struct Vector3 { public float x, y, z; public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; } }
	public struct Quaternion { public static Quaternion identity; }
	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}
	public enum FontStyle { Normal, Bold }
	public class GUIStyle { public FontStyle fontStyle; }
	public class GUISkin { public GUIStyle box = new GUIStyle (); }
	public static class GUI {
		public static GUISkin skin = new GUISkin ();
		public static void Box (Rect r, string text) => Console.WriteLine ("== " + text + " ==");
		public static bool Button (Rect r, string text) => GUILayout.Button (text);
		public static void DrawTexture (Rect r, Texture2D t) => Console.WriteLine ("(" + t.name + ")");
	}
	public static class GUILayout {
		public static bool Button (string text, params object[] options) { Console.WriteLine ("<" + text + ">"); return Input.clicked == text; }
		public static void Label (string text) => Console.WriteLine (text);
		public static string TextField (string text, params object[] options) { text = Input.typed ?? text; Console.WriteLine ("[" + text + "]"); return text; }
		public static object Width (float w) => null;
		public static object Height (float h) => null;
		public static int open;
		public static void Space (float s) {}
		public static void BeginArea (Rect r) => open++;
		public static void EndArea () => open--;
		public static void BeginHorizontal () => open++;
		public static void EndHorizontal () => open--;
		public static void BeginVertical () => open++;
		public static void EndVertical () => open--;
		public static Vector2 BeginScrollView (Vector2 p) { open++; return p; }
		public static void EndScrollView () => open--;
	}
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseUp, anyKeyDown;
		public static string clicked, typed;
		public static bool GetMouseButtonUp (int button) => mouseUp && button == 0;
	}
	public static class Screen { public static int width = 800, height = 600; }
	public static class Time { public static float deltaTime; }
	public static class Application {
		public static int loadedLevel;
		public static int? next;
		public static bool quit;
		public static void LoadLevel (int level) => next = level;
		public static void Quit () => quit = true;
	}
	public class WWW {
		public string text, error;
		public WWW (string url) {
			// The download blocks inside the constructor, whereas Unity's WWW loads in the
			// background until isDone.
			try { text = new HttpClient ().GetStringAsync ("http://" + url).Result; } catch (Exception e) { error = e.Message; }
		}
		public static string EscapeURL (string s) => Uri.EscapeDataString (s);
	}
}
