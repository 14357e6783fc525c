// Stand-in for the game's highscore server (query.php): keeps the scores in memory and answers on this machine; the game's requests reach it as their proxy.
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public static class HighscoreServer {
	static List<Dictionary<string, string>> entries = new List<Dictionary<string, string>> ();

	public static void Start (int port) {
		var listener = new HttpListener ();
		listener.Prefixes.Add ("http://+:" + port + "/");
		listener.Start ();
		HttpClient.DefaultProxy = new WebProxy ("http://127.0.0.1:" + port);
		Task.Run (() => {
			while (true) {
				var c = listener.GetContext ();
				var q = c.Request.QueryString;
				if (q ["action"] == "set")
					entries.Add (new Dictionary<string, string> { ["username"] = q ["username"], ["score"] = q ["score"], ["death"] = q ["death"] });
				c.Response.OutputStream.Write (Encoding.UTF8.GetBytes (q ["action"] == "get" ? JsonSerializer.Serialize (entries) : ""));
				c.Response.Close ();
			}
		});
	}
}
