// Stand-in for the game's top-score web pages (unity_test/addscore.php and display.php): a small
// HTTP server on loopback only, scores kept in memory. Port 80 by default (the address NetScore
// names), or --port N.
//   GET /unity_test/addscore.php?index=&name=&score=  stores the score
//   GET /unity_test/display.php                       the best ten, highest first, as
//                                                     "name - score - " repeated, then "<br>"
// NetScore.GetScores reads its entries only up to the third character before the page's end and
// stops at "<": the closing "<br>" lets it reach the last score.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

static class Program
{
	static readonly List<(string name, int score)> scores = new List<(string, int)>();

	static int Main(string[] args)
	{
		int port = 80;
		for (int i = 0; i < args.Length; i++)
			if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[++i], out int p)) port = p;
			else { Console.Error.WriteLine("usage: ScoreServer [--port N]"); return 2; }

		var listeners = new List<TcpListener>();
		foreach (IPAddress address in new[] { IPAddress.Loopback, IPAddress.IPv6Loopback })
		{
			try
			{
				var l = new TcpListener(address, port);
				l.Start();
				listeners.Add(l);
			}
			catch (SocketException e) when (address.Equals(IPAddress.IPv6Loopback))
			{
				Console.Error.WriteLine("no IPv6 loopback: " + e.Message);
			}
		}
		Console.WriteLine("ScoreServer listening on http://localhost:" + port + "/unity_test/");
		Task.WaitAll(listeners.Select(Serve).ToArray());
		return 0;
	}

	static async Task Serve(TcpListener listener)
	{
		while (true)
		{
			TcpClient client = await listener.AcceptTcpClientAsync();
			_ = Task.Run(() => Handle(client));
		}
	}

	static void Handle(TcpClient client)
	{
		using (client)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				var reader = new StreamReader(stream, Encoding.ASCII);
				string requestLine = reader.ReadLine() ?? "";
				while (!string.IsNullOrEmpty(reader.ReadLine())) { }
				string[] parts = requestLine.Split(' ');
				(int status, string body) = parts.Length >= 2 && parts[0] == "GET" ? Answer(parts[1]) : (405, "");
				byte[] content = Encoding.UTF8.GetBytes(body);
				string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Error") + "\r\n"
					+ "Content-Type: text/html; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
				stream.Write(Encoding.ASCII.GetBytes(head));
				stream.Write(content);
			}
			catch (IOException) { }
		}
	}

	static (int, string) Answer(string target)
	{
		int q = target.IndexOf('?');
		string path = q < 0 ? target : target.Substring(0, q);
		var query = Query(q < 0 ? "" : target.Substring(q + 1));
		switch (path)
		{
			case "/unity_test/addscore.php":
				if (!query.TryGetValue("score", out string s) || !int.TryParse(s, out int score)) return (400, "bad score");
				string name = query.TryGetValue("name", out string n) ? n : "";
				lock (scores) scores.Add((name, score));
				Console.WriteLine("added " + name + " " + score);
				return (200, "");
			case "/unity_test/display.php":
				var text = new StringBuilder();
				lock (scores)
					foreach (var e in scores.OrderByDescending(e => e.score).Take(10))
						text.Append(e.name).Append(" - ").Append(e.score).Append(" - ");
				return (200, text.Append("<br>").ToString());
			default:
				return (404, "not found");
		}
	}

	static Dictionary<string, string> Query(string query)
	{
		var values = new Dictionary<string, string>();
		foreach (string pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = pair.IndexOf('=');
			string key = Unescape(eq < 0 ? pair : pair.Substring(0, eq));
			values[key] = eq < 0 ? "" : Unescape(pair.Substring(eq + 1));
		}
		return values;
	}

	static string Unescape(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));
}
