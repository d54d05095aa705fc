// Stand-in for the game's server, started in-process on 127.0.0.1 (a free port): GET of /config
// answers the settings of server/config.json; a POST of the exchange form to /exchange answers the
// reward of a code listed in server/codes.txt, else a non-zero errorcode.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace GameServerStub
{
	public sealed class GameServer : IDisposable
	{
		HttpListener listener = new HttpListener();
		static string folder = Path.Combine(AppContext.BaseDirectory, "server");
		public string Url { get; private set; }
		public string ConfigUrl { get { return Url + "config"; } }
		public string ExchangeUrl { get { return Url + "exchange"; } }

		public GameServer()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(Url);
			listener.Start();
			Task.Run(Serve);
		}

		async Task Serve()
		{
			while(listener.IsListening)
			{
				HttpListenerContext context;
				try { context = await listener.GetContextAsync(); }
				catch(Exception) { return; }
				string path = context.Request.Url.AbsolutePath;
				string answer = null;
				if(path == "/config" && context.Request.HttpMethod == "GET")
					answer = File.ReadAllText(Path.Combine(folder, "config.json"));
				else if(path == "/exchange" && context.Request.HttpMethod == "POST")
					answer = Exchange(new StreamReader(context.Request.InputStream).ReadToEnd());
				context.Response.StatusCode = answer == null ? 404 : 200;
				byte[] body = Encoding.UTF8.GetBytes(answer ?? "not found");
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		static string Exchange(string form)
		{
			string code = null;
			foreach(string field in form.Split('&'))
				if(field.StartsWith("code=")) code = WebUtility.UrlDecode(field.Substring(5));
			foreach(string line in File.ReadAllLines(Path.Combine(folder, "codes.txt")))
			{
				string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if(parts.Length == 3 && parts[0] == code)
					return "{\"errorcode\":\"0\",\"reward_type\":\"" + parts[1] + "\",\"reward_num\":\"" + parts[2] + "\"}";
			}
			return "{\"errorcode\":\"1\"}";
		}

		public void Dispose() { listener.Close(); }
	}
}
