// Stand-in for the Facebook SDK (Facebook.Unity): one local stand-in user; calls answer on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Facebook.Unity
{
	public enum HttpMethod { GET, DELETE }

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}
	public interface IGraphResult : IResult { Texture2D Texture { get; } }
	public interface IShareResult : IResult { string PostId { get; } }

	class StandInResult : IGraphResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }
		public bool Cancelled { get; set; }
		public Texture2D Texture { get; set; }
		public StandInResult(object raw) { RawResult = JsonConvert.SerializeObject(raw); }
	}

	public static class FB
	{
		// The one stand-in user, and the people the request dialog offers for invitation.
		const string UserId = "100000000000001", FirstName = "Player";
		static readonly string[] Invitable = { "100000000000002", "100000000000003" };

		public static bool IsLoggedIn { get; private set; }

		// A new start holds no saved session: not logged in.
		public static void Init(Action onInitComplete, Action<bool> onHideUnity)
		{
			IsLoggedIn = false;
			NextFrame.Run(onInitComplete);
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<IResult> callback)
		{
			IsLoggedIn = true;
			Reply(callback, new StandInResult(new { user_id = UserId }));
		}

		public static void LogOut() { IsLoggedIn = false; }

		// Graph calls: /me (the fields the code asks for), /me/picture (blank), /me/apprequests (none), DELETE of an id.
		public static void API(string query, HttpMethod method, Action<IGraphResult> callback)
		{
			StandInResult r;
			var path = query.Split('?')[0].Trim('/');
			if (!IsLoggedIn) r = new StandInResult(new { error = new { message = "An active access token must be used", code = 2500 } }) { Error = "not logged in" };
			else if (method == HttpMethod.DELETE) r = new StandInResult(new { success = true });
			else if (path == "me") r = new StandInResult(new { id = UserId, first_name = FirstName });
			else if (path == "me/picture") r = new StandInResult(new { }) { Texture = new Texture2D(50, 50) }; // a blank picture
			else r = new StandInResult(new { data = new object[0] });
			Reply(callback, r);
		}

		// The request dialog sends to the given ids, or else to every person it offers.
		public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, int? maxRecipients, string data, string title, Action<IResult> callback)
		{
			var ids = (to ?? Invitable).Take(maxRecipients ?? int.MaxValue).ToList();
			Reply(callback, new StandInResult(new { to = ids }));
		}

		public static class Mobile
		{
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, Action<IResult> callback)
			{
				Reply(callback, new StandInResult(new { }));
			}
		}

		static void Reply<T>(Action<T> callback, T result) { NextFrame.Run(() => callback(result)); }
	}
}
