// Stand-in for the Facebook SDK (Facebook.Unity): one local stand-in user; calls answer on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
		bool Cancelled { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}
	public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
	public interface IGraphResult : IResult { Texture2D Texture { get; } }
	public interface IAppRequestResult : IResult { string RequestID { get; } IEnumerable<string> To { get; } }
	public interface IAppInviteResult : IResult { }
	public interface IShareResult : IResult { string PostId { get; } }

	class StandInResult : ILoginResult, IGraphResult, IAppRequestResult, IAppInviteResult, IShareResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }
		public bool Cancelled { get; set; }
		public IDictionary<string, object> ResultDictionary
		{
			get { return RawResult == null ? null : JObject.Parse(RawResult).ToObject<Dictionary<string, object>>(); }
		}
		public AccessToken AccessToken { get; set; }
		public Texture2D Texture { get; set; }
		public string RequestID { get; set; }
		public IEnumerable<string> To { get; set; }
		public string PostId { get; set; }
		public StandInResult(object raw) { RawResult = JsonConvert.SerializeObject(raw); }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string TokenString { get; private set; }
		public string UserId { get; private set; }
		public IEnumerable<string> Permissions { get; private set; }
		internal AccessToken(string token, string userId, IEnumerable<string> permissions)
		{
			TokenString = token; UserId = userId; Permissions = permissions;
		}
	}

	public static class FB
	{
		// The one stand-in user, and the people the request dialog offers for invitation.
		const string UserId = "100000000000001", FirstName = "Player";
		static readonly string[] Invitable = { "100000000000002", "100000000000003" };

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		// A new start holds no saved session: initialised and not logged in.
		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			AccessToken.CurrentAccessToken = null;
			Later(() => { if (onInitComplete != null) onInitComplete(); });
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			var perms = (permissions ?? new string[0]).ToList();
			var token = new AccessToken("standin-token-" + UserId, UserId, perms);
			AccessToken.CurrentAccessToken = token;
			var r = new StandInResult(new { user_id = UserId, access_token = token.TokenString, granted_permissions = perms }) { AccessToken = token };
			Reply(callback, r);
		}

		public static void LogOut() { AccessToken.CurrentAccessToken = null; }

		// Graph calls: /me (with ?fields=), /me/picture (blank), /me/friends, /me/apprequests (none), DELETE of an id.
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			StandInResult r;
			var parts = query.Split('?');
			var path = parts[0].Trim('/');
			if (!IsLoggedIn) r = new StandInResult(new { error = new { message = "An active access token must be used", code = 2500 } }) { Error = "not logged in" };
			else if (method == HttpMethod.DELETE) r = new StandInResult(new { success = true });
			else if (path == "me") {
				var me = new JObject { ["id"] = UserId, ["name"] = FirstName, ["first_name"] = FirstName };
				var q = parts.Length > 1 ? parts[1].Split('&').FirstOrDefault(p => p.StartsWith("fields=")) : null;
				if (q != null) {
					var wanted = q.Substring(7).Split(',');
					foreach (var p in me.Properties().ToList()) if (!wanted.Contains(p.Name)) p.Remove();
				}
				r = new StandInResult(me);
			}
			else if (path == "me/picture") r = new StandInResult(new { }) { Texture = new Texture2D(50, 50) }; // a blank picture
			else r = new StandInResult(new { data = new object[0] });
			Reply(callback, r);
		}

		// The request dialog sends to the given ids, or else to every person it offers.
		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null,
			int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			var ids = (to ?? Invitable).Take(maxRecipients ?? int.MaxValue).ToList();
			var requestId = "2" + DateTime.UtcNow.Ticks % 100000000000000;
			Reply(callback, new StandInResult(new { request = requestId, to = ids }) { RequestID = requestId, To = ids });
		}

		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
		{
			var postId = UserId + "_" + DateTime.UtcNow.Ticks % 1000000000;
			Reply(callback, new StandInResult(new { postId = postId }) { PostId = postId });
		}

		public static class Mobile
		{
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
			{
				Reply(callback, new StandInResult(new { didComplete = true }));
			}
		}

		static void Reply<T>(FacebookDelegate<T> callback, T result) where T : IResult
		{
			Later(() => { if (callback != null) callback(result); });
		}

		// Answers come on the next frame, as the SDK answers asynchronously.
		class Dispatcher : MonoBehaviour
		{
			internal readonly Queue<Action> pending = new Queue<Action>();
			void Update() { for (int k = pending.Count; k > 0; k--) pending.Dequeue()(); }
		}
		static Dispatcher dispatcher;
		static void Later(Action a)
		{
			if (dispatcher == null) {
				var go = new GameObject("[Facebook]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				dispatcher = go.AddComponent<Dispatcher>();
			}
			dispatcher.pending.Enqueue(a);
		}
	}
}
