// Stand-in for the game's ranking server (Http_FENRATRA: <host>/rank/commit.php, query.php, query_all.php):
// a plain HTTP server on 127.0.0.1 that keeps the best time committed by each player on each arena, in memory,
// and answers the queries from them in the XML that Game_FENRATRA, UIEV_Result and UIEV_Ranking parse:
//   commit.php?id&arena&score(ms)&photo  -> <x><c>rank of the player on the arena</c></x>
//   query.php?id&arena                   -> <x><r><t>1</t><k>rank</k><s>ms</s><p>photo</p></r> (the player, if ranked)
//                                              <r><t>2</t><k>10000</k>...</r> (the 10000th, once there are so many)
//                                              <r><t>3</t><k>1..3</k>...</r> (the top three)</x>
//   query_all.php?id                     -> the same for arenas 1 to 5, each <r> with <a>arena</a>
// The game's requests reach it through a proxy setting (http_proxy=http://127.0.0.1:<port>): the request line
// then holds the game's own URL. Run: dotnet run --project stubs/RankServer -- [--port 8080]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class RankServer
{
	public const int AdmissionRank = 10000;

	class Entry
	{
		public string Id;
		public int Time;
		public int Photo;
	}

	readonly Dictionary<int, Dictionary<string, Entry>> m_Arenas = new Dictionary<int, Dictionary<string, Entry>>();
	readonly TcpListener m_Listener;

	public RankServer(int p_port)
	{
		m_Listener = new TcpListener(IPAddress.Loopback, p_port);
	}

	public int Port
	{
		get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; }
	}

	public static int Main(string[] p_args)
	{
		int port = 8080;
		for (int i = 0; i + 1 < p_args.Length; i++)
		{
			if (p_args[i] == "--port") { port = int.Parse(p_args[i + 1]); }
		}
		RankServer server = new RankServer(port);
		server.Start();
		Console.WriteLine("rank server on 127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}

	// Listens in the background, one request a connection.
	public void Start()
	{
		m_Listener.Start();
		new Thread(delegate()
		{
			while (true)
			{
				TcpClient client;
				try { client = m_Listener.AcceptTcpClient(); }
				catch (SocketException) { return; }
				using (client)
				{
					try { P_Serve(client.GetStream()); }
					catch (IOException) { }
				}
			}
		}) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		m_Listener.Stop();
	}

	void P_Serve(NetworkStream p_stream)
	{
		StreamReader reader = new StreamReader(p_stream, Encoding.ASCII);
		string line = reader.ReadLine();
		while (!string.IsNullOrEmpty(reader.ReadLine()))
		{
		}
		string[] request = (line ?? "").Split(' ');
		string body = null;
		if (request.Length > 1)
		{
			Uri uri = new Uri(new Uri("http://127.0.0.1/"), request[1]);
			lock (m_Arenas)
			{
				body = Answer(uri.AbsolutePath, P_Query(uri.Query));
			}
		}
		byte[] data = Encoding.UTF8.GetBytes(body ?? "");
		string head = (body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") +
			"\r\nContent-Type: text/xml\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n";
		byte[] bytes = Encoding.ASCII.GetBytes(head);
		p_stream.Write(bytes, 0, bytes.Length);
		p_stream.Write(data, 0, data.Length);
	}

	static Dictionary<string, string> P_Query(string p_query)
	{
		Dictionary<string, string> ret = new Dictionary<string, string>();
		foreach (string pair in p_query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int at = pair.IndexOf('=');
			ret[Uri.UnescapeDataString(at < 0 ? pair : pair.Substring(0, at))] = at < 0 ? "" : Uri.UnescapeDataString(pair.Substring(at + 1));
		}
		return ret;
	}

	static int P_Int(Dictionary<string, string> p_args, string p_name)
	{
		string val;
		int ret;
		return p_args.TryGetValue(p_name, out val) && int.TryParse(val, out ret) ? ret : 0;
	}

	// The answer to one request (path /rank/<method>.php), null for an unknown path.
	public string Answer(string p_path, Dictionary<string, string> p_args)
	{
		string id;
		p_args.TryGetValue("id", out id);
		int arena = P_Int(p_args, "arena");
		switch (p_path)
		{
			case "/rank/commit.php":
				P_Commit(arena, id ?? "", P_Int(p_args, "score"), P_Int(p_args, "photo"));
				return "<x><c>" + P_Rank(arena, id) + "</c></x>";
			case "/rank/query.php":
				return "<x>" + P_Records(arena, id, false) + "</x>";
			case "/rank/query_all.php":
				StringBuilder sb = new StringBuilder("<x>");
				for (int a = 1; a <= 5; a++)
				{
					sb.Append(P_Records(a, id, true));
				}
				return sb.Append("</x>").ToString();
		}
		return null;
	}

	void P_Commit(int p_arena, string p_id, int p_time, int p_photo)
	{
		Dictionary<string, Entry> players;
		if (!m_Arenas.TryGetValue(p_arena, out players))
		{
			m_Arenas[p_arena] = players = new Dictionary<string, Entry>();
		}
		Entry entry;
		if (!players.TryGetValue(p_id, out entry) || p_time < entry.Time)
		{
			players[p_id] = new Entry { Id = p_id, Time = p_time, Photo = p_photo };
		}
	}

	// The arena's players, fastest first.
	List<Entry> P_Sorted(int p_arena)
	{
		Dictionary<string, Entry> players;
		if (!m_Arenas.TryGetValue(p_arena, out players))
		{
			return new List<Entry>();
		}
		return players.Values.OrderBy(e => e.Time).ThenBy(e => e.Id, StringComparer.Ordinal).ToList();
	}

	int P_Rank(int p_arena, string p_id)
	{
		return P_Sorted(p_arena).FindIndex(e => e.Id == p_id) + 1;
	}

	string P_Records(int p_arena, string p_id, bool p_withArena)
	{
		List<Entry> sorted = P_Sorted(p_arena);
		StringBuilder sb = new StringBuilder();
		int rank = sorted.FindIndex(e => e.Id == p_id) + 1;
		if (rank > 0)
		{
			P_Record(sb, 1, rank, sorted[rank - 1], p_arena, p_withArena);
		}
		if (sorted.Count >= AdmissionRank)
		{
			P_Record(sb, 2, AdmissionRank, sorted[AdmissionRank - 1], p_arena, p_withArena);
		}
		for (int i = 0; i < 3 && i < sorted.Count; i++)
		{
			P_Record(sb, 3, i + 1, sorted[i], p_arena, p_withArena);
		}
		return sb.ToString();
	}

	static void P_Record(StringBuilder p_sb, int p_type, int p_rank, Entry p_entry, int p_arena, bool p_withArena)
	{
		p_sb.Append("<r>");
		if (p_withArena)
		{
			p_sb.Append("<a>").Append(p_arena).Append("</a>");
		}
		p_sb.Append("<t>").Append(p_type).Append("</t><k>").Append(p_rank).Append("</k><s>").Append(p_entry.Time)
			.Append("</s><p>").Append(p_entry.Photo).Append("</p></r>");
	}
}
