// Stand-in for SimpleJSON: the members Menu calls, the parsing handed on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON {
	public class JSONNode {
		JsonElement e;
		public JSONNode (JsonElement e) { this.e = e; }
		public int Count => e.GetArrayLength ();
		public JSONNode this [int i] => new JSONNode (e [i]);
		public JSONNode this [string key] => new JSONNode (e.GetProperty (key));
		public static implicit operator string (JSONNode n) => n.e.ToString ();
	}
	public static class JSON { public static JSONNode Parse (string s) => new JSONNode (JsonDocument.Parse (s).RootElement); }
}
