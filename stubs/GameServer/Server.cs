// Stand-in for the game server: an HttpListener on loopback that reads the client's form posts and answers with JSON.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	/// <summary>
	/// Answers POSTs to ".../&lt;name&gt;" (the last path segment picks the route). The form fields
	/// come url-encoded; "pginputdata" is JSON, or the client's AES hex (then the reply goes back
	/// in the same hex). Requests are handled one at a time.
	/// </summary>
	public partial class Server
	{
		readonly HttpListener _listener = new HttpListener();
		readonly Dictionary<string, Func<Request, JObject>> _routes;

		public static Server Start(string baseUrl)
		{
			var server = new Server();
			server._listener.Prefixes.Add(baseUrl.TrimEnd('/') + "/");
			server._listener.Start();
			Task.Run(server.Loop);
			return server;
		}

		public void Stop()
		{
			_listener.Close();
		}

		async Task Loop()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = await _listener.GetContextAsync(); }
				catch { return; }
				try { Answer(ctx); }
				catch (Exception e) { Console.WriteLine("[server] no answer sent: " + e.Message); ctx.Response.Abort(); }
			}
		}

		void Answer(HttpListenerContext ctx)
		{
			string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
			string name = path.Substring(path.LastIndexOf('/') + 1).ToLowerInvariant();
			int status = 200;
			string text;
			Request req = null;
			try
			{
				req = Request.Read(ctx.Request);
				Func<Request, JObject> route;
				JObject reply = _routes.TryGetValue(name, out route) ? route(req) : null;
				if (reply == null)
				{
					status = 404;
					reply = Error(404, "unknown path " + path);
				}
				Console.WriteLine("[server] " + name + " -> " + reply["code"]);
				text = reply.ToString(Formatting.None);
				if (req.encrypted)
				{
					text = Cipher.Encode(text);
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("[server] " + name + " failed: " + e.Message);
				status = 500;
				text = "500 Internal Server Error";
			}
			byte[] body = Encoding.UTF8.GetBytes(text);
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = "application/json; charset=utf-8";
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}

		internal static JObject Parse(string json)
		{
			var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
			return JObject.Load(reader);
		}
	}

	/// <summary>
	/// One request: its form fields and the decoded pginputdata. A key is looked up in the
	/// pginputdata first, then in the form.
	/// </summary>
	class Request
	{
		public readonly Dictionary<string, string> form = new Dictionary<string, string>();
		public JObject input = new JObject();
		public bool encrypted;

		public string this[string key]
		{
			get
			{
				JToken t = input[key];
				if (t != null && t.Type != JTokenType.Null)
				{
					return t.Type == JTokenType.String ? (string)t : t.ToString(Formatting.None);
				}
				string v;
				return form.TryGetValue(key, out v) ? v : null;
			}
		}

		public double Num(string key)
		{
			double d;
			return double.TryParse(this[key], NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
		}

		public static Request Read(HttpListenerRequest r)
		{
			var req = new Request();
			string body;
			using (var reader = new StreamReader(r.InputStream, Encoding.UTF8))
			{
				body = reader.ReadToEnd();
			}
			var fields = HttpUtility.ParseQueryString(body);
			foreach (string key in fields)
			{
				if (key != null) req.form[key] = fields[key];
			}
			string data;
			if (req.form.TryGetValue("pginputdata", out data))
			{
				req.encrypted = Regex.IsMatch(data.Trim(), "^([0-9a-fA-F]{32})+$");
				string text = req.encrypted ? Cipher.Decode(data.Trim()) : data;
				if (text.TrimStart().StartsWith("{")) req.input = Server.Parse(text);
			}
			return req;
		}
	}

	/// <summary>
	/// The client's BasicAES: AES-256-CBC, PKCS7, its fixed key and IV, bytes as lower-case hex.
	/// </summary>
	static class Cipher
	{
		static readonly byte[] kKey = Encoding.ASCII.GetBytes("pg-connect-aes-key-0123456789abc");
		static readonly byte[] kIV = Encoding.ASCII.GetBytes("pg-connect-iv-01");

		public static string Encode(string text)
		{
			using (var aes = System.Security.Cryptography.Aes.Create())
			{
				byte[] bytes = Encoding.UTF8.GetBytes(text);
				return Convert.ToHexString(aes.CreateEncryptor(kKey, kIV).TransformFinalBlock(bytes, 0, bytes.Length)).ToLowerInvariant();
			}
		}

		public static string Decode(string hex)
		{
			using (var aes = System.Security.Cryptography.Aes.Create())
			{
				byte[] bytes = Convert.FromHexString(hex);
				return Encoding.UTF8.GetString(aes.CreateDecryptor(kKey, kIV).TransformFinalBlock(bytes, 0, bytes.Length));
			}
		}
	}
}
