// The game server's stand-in: serves POST /<key>.php (form field json_data, encrypted as EDCrypt does) and
// GET /Table_GameVersion.txt on 127.0.0.1, answering each key from a small in-memory record per user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class Server
	{
		static readonly Dictionary<int, Server> running = new Dictionary<int, Server>();
		readonly HttpListener listener = new HttpListener();
		int Port;
		string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

		public static int Main(string[] args)
		{
			Console.WriteLine("http://127.0.0.1:" + Start(args.Length > 0 ? int.Parse(args[0]) : 0) + "/");
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		/// <summary>Starts serving on 127.0.0.1:port (0: a free port) and answers the port; a port already served in this process is answered as is.</summary>
		public static int Start(int port)
		{
			lock (running)
			{
				if (port != 0 && running.ContainsKey(port))
					return port;
				if (port == 0)
				{
					TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
					probe.Start();
					port = ((IPEndPoint)probe.LocalEndpoint).Port;
					probe.Stop();
				}
				Server server = new Server { Port = port };
				server.listener.Prefixes.Add(server.Url);
				server.listener.Start();
				new Thread(server.Loop) { IsBackground = true }.Start();
				running[port] = server;
				return port;
			}
		}

		public static void Stop(int port)
		{
			lock (running)
			{
				if (!running.ContainsKey(port)) return;
				running[port].listener.Close();
				running.Remove(port);
			}
		}

		void Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				ThreadPool.QueueUserWorkItem(_ =>
				{
					try { Serve(context); }
					catch (Exception e) { Console.Error.WriteLine(context.Request.Url.AbsolutePath + ": " + e.Message); context.Response.Abort(); }
				});
			}
		}

		static void Serve(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath.Trim('/');
			string reply;
			int status = 200;
			if (context.Request.HttpMethod == "GET" && path == "Table_GameVersion.txt")
			{
				string file = Tables.Find("Table_GameVersion");
				if (file == null) status = 404;
				reply = file == null ? string.Empty : File.ReadAllText(file);
			}
			else if (context.Request.HttpMethod == "POST" && path.EndsWith(".php"))
			{
				string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
				string json_data = HttpUtility.ParseQueryString(body)["json_data"];
				reply = EDCrypt.EncryptedAES(Handlers.Answer(path.Substring(0, path.Length - 4), json_data == null ? null : EDCrypt.DecryptedAES(json_data)));
			}
			else
			{
				status = 404;
				reply = string.Empty;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			context.Response.StatusCode = status;
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	/// <summary>The shipped XML tables (rows/row, one child element a column), read from the Resources folder.</summary>
	static class Tables
	{
		static readonly Dictionary<string, List<Dictionary<string, string>>> cache = new Dictionary<string, List<Dictionary<string, string>>>();

		public static string Find(string name)
		{
			string root = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(root)) return null;
			return Directory.GetFiles(root, name + ".*", SearchOption.AllDirectories).FirstOrDefault();
		}

		public static List<Dictionary<string, string>> Rows(string name)
		{
			if (!cache.ContainsKey(name))
			{
				string file = Find(name);
				cache[name] = file == null ? new List<Dictionary<string, string>>() : System.Xml.Linq.XDocument.Load(file).Root.Elements("row")
					.Select(r => r.Elements().GroupBy(e => e.Name.LocalName).ToDictionary(g => g.Key, g => g.First().Value.Trim())).ToList();
			}
			return cache[name];
		}

		/// <summary>The first row whose columns hold the given values (pairs of column, value).</summary>
		public static Dictionary<string, string> Row(string name, params string[] match)
		{
			return Rows(name).FirstOrDefault(r => Enumerable.Range(0, match.Length / 2).All(i => r.ContainsKey(match[2 * i]) && r[match[2 * i]] == match[2 * i + 1]));
		}

		public static long Num(Dictionary<string, string> row, string column)
		{
			long value;
			return row != null && row.ContainsKey(column) && long.TryParse(row[column], out value) ? value : 0;
		}
	}
}
