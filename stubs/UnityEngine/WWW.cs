// Stand-in for the Unity engine: WWW and WWWForm over real HTTP, sent to the server of the setting GAME_SERVER
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { _fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(CultureInfo.InvariantCulture)); }
		/// <summary>The fields, url-encoded as they are posted.</summary>
		public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", _fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
	}

	/// <summary>GET for new WWW(url), POST of the form's fields otherwise. The request goes to GAME_SERVER
	/// (default http://127.0.0.1:5080) keeping the URL's path and query; failures come out as error.</summary>
	public class WWW : IDisposable
	{
		/// <summary>
		/// Every request gives up after 30 seconds and reports "Request timeout"; Unity's WWW sets
		/// no time limit of its own.
		/// </summary>
		static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		static readonly List<WWW> _pending = new List<WWW>();
		readonly CancellationTokenSource _cancel = new CancellationTokenSource();
		readonly Task _task;
		bool _disposed;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			_task = Send(form);
			_pending.Add(this);
		}

		public string url { get; }
		public bool isDone => _disposed || _task.IsCompleted;
		public string error { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);
		public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

		public void Dispose()
		{
			if (!_task.IsCompleted && !_disposed) error = "aborted";
			_disposed = true;
			_cancel.Cancel();
		}

		static string Target(string url)
		{
			if (!Uri.TryCreate(url, UriKind.Absolute, out var u) || (u.Scheme != "http" && u.Scheme != "https")) u = new Uri("http://" + url);
			var server = Environment.GetEnvironmentVariable("GAME_SERVER");
			return (string.IsNullOrEmpty(server) ? "http://127.0.0.1:5080" : server).TrimEnd('/') + u.PathAndQuery;
		}

		async Task Send(WWWForm form)
		{
			try
			{
				var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, Target(url));
				if (form != null)
				{
					request.Content = new ByteArrayContent(form.data);
					request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
				}
				using (var response = await _client.SendAsync(request, _cancel.Token).ConfigureAwait(false))
				{
					var body = await response.Content.ReadAsByteArrayAsync(_cancel.Token).ConfigureAwait(false);
					var headers = new Dictionary<string, string>();
					foreach (var h in response.Headers.Concat(response.Content.Headers)) headers[h.Key] = string.Join(", ", h.Value);
					int code = (int)response.StatusCode;
					headers["STATUS"] = "HTTP/1.1 " + code + " " + response.ReasonPhrase;
					if (_disposed) return;
					foreach (var h in headers) responseHeaders[h.Key] = h.Value;
					bytes = body;
					if (code >= 400) error = code + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				if (!_disposed) error = e is TaskCanceledException ? "Request timeout" : e.Message;
			}
		}

		/// <summary>Waits in real time, up to seconds, while any request is in flight.</summary>
		internal static void Wait(float seconds)
		{
			// Wait and AbortAll have no counterpart in Unity's WWW: they let the host block on, or
			// cancel, the requests still in flight.
			_pending.RemoveAll(w => w.isDone);
			if (_pending.Count > 0) Task.WaitAny(_pending.Select(w => w._task).ToArray(), (int)(seconds * 1000));
		}
		internal static void AbortAll()
		{
			foreach (var w in _pending.ToArray()) w.Dispose();
			_pending.Clear();
		}
	}
}
