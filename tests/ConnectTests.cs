/*
 * Exercises the GALMEZA.Connect request path over real HTTP: each test posts through ServerConnect
 * or PGConnectFactory, then runs game frames through TestKit until the success or failed callback
 * fires. Call turns that into one IResult and checks which of the two callbacks ran. SignUp makes
 * a guest account and stores its player info, so later calls have a username code and session key.
 * Loopback points GAME_SERVER at a local HttpListener that records each posted form and answers
 * with a fixed body or not at all. WWW keeps only a URL's path and query, so the hosts named in
 * the tests never decide where a request goes.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GALMEZA.Connect;
using GALMEZA.Connect.Encryption;
using GALMEZA.Connect.Result;
using GALMEZA.Connect.Validation;
using UnityEngine;
using Xunit;

// The GALMEZA.Connect pipeline over real HTTP: ServerConnect's error replies from the server stand-in, the
// time-out, validation and encryption paths, SMResult's code ranges, the daily-quest handlers.
public class ConnectTests
{
	/// <summary>Posts, then runs frames until one of the two callbacks came; says which in failed.</summary>
	static IResult Call(TestKit kit, Action<Action<IResult>, Action<IResult>> post, bool failed = false)
	{
		IResult got = null;
		// Stays null until either callback runs, so the wait can tell "no answer yet" apart from a
		// failed answer.
		bool? wasFailed = null;
		post(r => { got = r; wasFailed = false; }, r => { got = r; wasFailed = true; });
		// A callback that never runs fails the test here instead of leaving it waiting.
		Assert.True(kit.RunUntil(() => wasFailed != null, 10));
		Assert.Equal(failed, wasFailed);
		return got;
	}

	static IResult Post(TestKit kit, PGConnect connect, IValidation validation = null, IEncryption encryption = null, bool failed = false)
	{
		// The connect carries both callbacks itself; validation and encryption are passed only
		// when a test supplies them.
		return Call(kit, (s, f) => Singleton<PGConnectFactory>.Instance.Post(connect.SetSuccessCallback(s).SetFailedCallback(f), null, validation, encryption), failed);
	}

	static void SignUp(TestKit kit)
	{
		IResult r = Call(kit, (s, f) => ServerConnect.SignUp(new ServerConnect.SignUpInfoByGuest("GUEST", 1), string.Empty, s, f));
		Assert.Equal(ConnectResult.SUCCESS, r.connectResult);
		// Keeps the reply's player info in SlotUserManager, where the tests later read the
		// username code and session key.
		SlotUserManager.Instance.ParseSignUpPlayerInfo(r.jsonResult);
	}

	/// <summary>A server of the test's own, made GAME_SERVER, that answers every request with body (none when null)
	/// and keeps the forms it was sent.</summary>
	sealed class Loopback : IDisposable
	{
		readonly HttpListener _listener = new HttpListener();
		public readonly List<string> Forms = new List<string>();

		public Loopback(string body)
		{
			string url = TestKit.FreeUrl();
			// From here on every WWW request of the test lands on this listener, whatever host its
			// URL names.
			Environment.SetEnvironmentVariable("GAME_SERVER", url);
			_listener.Prefixes.Add(url + "/");
			_listener.Start();
			Task.Run(async () =>
			{
				byte[] b = Encoding.UTF8.GetBytes(body ?? "");
				while (true)
				{
					HttpListenerContext c;
					// GetContextAsync throws once Dispose closes the listener, and that ends the
					// loop.
					try { c = await _listener.GetContextAsync(); } catch { return; }
					// The test thread reads Forms while this loop adds to it, so both sides take
					// the lock.
					lock (Forms) Forms.Add(new System.IO.StreamReader(c.Request.InputStream).ReadToEnd());
					// With a null body, each request is recorded but never answered, so the client
					// only stops at its own time-out.
					if (body == null) continue;
					c.Response.OutputStream.Write(b, 0, b.Length);
					c.Response.Close();
				}
			});
		}

		public void Dispose() { _listener.Close(); }
	}

	[Fact]
	public void ErrorCodeComesToTheSuccessCallbackAsErrorAndAnHttpErrorToTheFailedOne()
	{
		using var kit = new TestKit();
		SignUp(kit);
		string name = SlotUserManager.Instance._userData.usernameCode, key = SlotUserManager.Instance._userData.sessionKey;
		Call(kit, (s, f) => ServerConnect.GetLoginBonus(name, key, s, f));
		// The call above already took the bonus, so this one still reaches the success callback,
		// but with ERROR and the server's ALREADY_GOT_LOGIN_BONUS code.
		IResult again = Call(kit, (s, f) => ServerConnect.GetLoginBonus(name, key, s, f));
		Assert.Equal(ConnectResult.ERROR, again.connectResult);
		Assert.Equal((int)SMResult.Code.ALREADY_GOT_LOGIN_BONUS, again.serverCode);
		IResult wrongKey = Call(kit, (s, f) => ServerConnect.SMDailyBonus(name, "not-the-key", s, f));
		Assert.Equal((int)SMResult.Code.ERR_AUTH_FAILED, wrongKey.serverCode);
		// A path the server does not know answers 404: the WWW error text goes to the failed callback.
		IResult missing = Call(kit, (s, f) => ServerConnect.GetShop(name, s, f), failed: true);
		// WWW sets error to the status code and reason, for example "404 Not Found", and that text
		// arrives as rawResult.
		Assert.StartsWith("404", missing.rawResult);
	}

	[Fact]
	public void SilentServerIsAskedAgainThenGivesTheTimeOutCallbackOrMaxRetry()
	{
		using var kit = new TestKit();
		// Connections are taken into the backlog of a listener that never accepts, and never answered.
		var silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		// Port 0 lets the system choose a free port; only the path of the connect's URL is sent,
		// and it goes to this port.
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port);
		int timeOuts = 0;
		var connect = new PGConnect().SetUrl("https://server.example/m/signup").SetTimeout(0.3f).SetTimeOutCallback(() => timeOuts++);
		Singleton<PGConnectFactory>.Instance.Post(connect);
		Assert.True(kit.RunUntil(() => timeOuts > 0, 10));
		kit.Run(0.5f);
		// Two requests but one callback: the silent first try was sent again, and only the second
		// time-out reached the callback; the extra half second shows no further call.
		Assert.Equal(1, timeOuts);
		Assert.Equal(2, connect.requestCount);
		// Without a time-out callback the last try ends in the failed callback.
		connect = new PGConnect().SetUrl("https://server.example/m/signup").SetTimeout(0.3f).SetRetryCount(3);
		// With SetRetryCount(3), all three tries time out, and the failed callback gets the text
		// MAX_RETRY.
		Assert.Equal("MAX_RETRY", Post(kit, connect, failed: true).rawResult);
		Assert.Equal(3, connect.requestCount);
		silent.Stop();
	}

	[Fact]
	public void RetriedRequestCarriesTheChecksumOfItsOwnCount()
	{
		using var kit = new TestKit();
		using var silent = new Loopback(null);
		var connect = new PGConnect().AddBasicRequirements().SetUrl("https://server.example/m/signup").SetTimeout(1f).SetTimeOutCallback(() => { });
		Singleton<PGConnectFactory>.Instance.Post(connect);
		// The listener never answers, so the second form is the retry that follows the first
		// time-out.
		Assert.True(kit.RunUntil(() => { lock (silent.Forms) return silent.Forms.Count == 2; }, 10));
		for (int count = 0; count < 2; count++)
		{
			var form = System.Web.HttpUtility.ParseQueryString(silent.Forms[count]);
			// Each try posts its own reqcount, 0 and then 1. The bool and the count are appended
			// as text, so the hashed string ends in "False0", then "False1", and the two checksums
			// differ.
			Assert.Equal(count.ToString(), form["reqcount"]);
			Assert.Equal(Md5.Create(Application.version + SystemInfo.deviceModel + SystemInfo.operatingSystem + Application.systemLanguage + false + count), form["checksum"]);
		}
	}

	[Fact]
	public void SeverConnectRequestsGoOverHttps()
	{
		using var kit = new TestKit();
		Flows.GuestToMainMenu(kit);
		kit.Send("MainMenuCtrl", "OnClicked_OpenLayerGift");
		Assert.True(kit.RunUntil(() => kit.Find<ClaimGiftEntry>() != null, 5f));
		// The https URL is checked in the log because WWW keeps only the path and query when it
		// sends to GAME_SERVER.
		Assert.Contains("_Post [https://testlab.slotserver.example/slot/web/mobile-service/getgiftlist]", kit.Log);
	}

	[Fact]
	public void ExampleValidationPassesACodedReplyAndFailsOneWithoutCode()
	{
		using var kit = new TestKit();
		var connect = new PGConnect().SetUrl("https://server.example/m/getgamebalance");
		// The default server's reply carries code 2000, which ExampleValidation accepts.
		Assert.Equal(2000, Post(kit, connect, new ExampleValidation()).serverCode);
		// From here on every reply lacks a code field, so the same post now fails validation.
		using var bare = new Loopback("{\"result\":\"no code\"}");
		IResult r = Post(kit, new PGConnect().SetUrl("https://server.example/m/getgamebalance"), new ExampleValidation(), failed: true);
		Assert.Equal("VALIDATION_FAILED", r.rawResult);
	}

	[Fact]
	public void BasicAESRoundTripsAndCarriesTheRequestAndReply()
	{
		string text, back, plain = "{\"name\":\"Gäst 1\"}";
		// The non-ASCII letter checks that text survives Encode and Decode as more than plain
		// ASCII.
		Assert.True(new BasicAES().Encode(plain, out text));
		Assert.Matches("^[0-9a-f]+$", text);
		Assert.True(new BasicAES().Decode(text, out back));
		Assert.Equal(plain, back);

		using var kit = new TestKit();
		var connect = new PGConnect().SetUrl("https://server.example/m/signup").AddPGInput("name", "Gäst");
		// The reply comes back encrypted, and only after decoding does it show the code and the
		// username.
		IResult r = Post(kit, connect, encryption: new BasicAES());
		Assert.Equal(2000, r.serverCode);
		Assert.False(r.jsonResult["username"].IsNull);
		// A plain reply cannot be decoded.
		using var plainServer = new Loopback("{\"code\":2000}");
		r = Post(kit, new PGConnect().SetUrl("https://server.example/m/signup"), encryption: new BasicAES(), failed: true);
		// The plaintext reply cannot be decoded, so the failed callback gets DECRYPTION_FAILED.
		Assert.Equal("DECRYPTION_FAILED", r.rawResult);
	}

	[Theory]
	[InlineData("{\"code\":1999}", ConnectResult.UNASSIGNED, 1999)]
	[InlineData("{\"code\":2000}", ConnectResult.SUCCESS, 2000)]
	[InlineData("{\"code\":2999}", ConnectResult.SUCCESS, 2999)]
	[InlineData("{\"code\":3000}", ConnectResult.UNASSIGNED, 3000)]
	[InlineData("{\"code\":\"4000\"}", ConnectResult.ERROR, 4000)]
	[InlineData("{\"code\":4999}", ConnectResult.ERROR, 4999)]
	[InlineData("{\"code\":5000}", ConnectResult.UNASSIGNED, 5000)]
	[InlineData("{\"result\":\"x\"}", ConnectResult.UNASSIGNED, 0)]
	[InlineData("<h1>500 Internal Server Error</h1>", ConnectResult.UNASSIGNED, 500)]
	public void SMResultSortsCodesIntoRanges(string content, ConnectResult expected, int code)
	{
		// Only 2000 to 2999 are SUCCESS and only 4000 to 4999 are ERROR. The rows on each side of
		// those edges, a code sent as a string, a reply with no code (0) and an HTML error page
		// (500) pin that down.
		var r = new SMResult(content, null);
		Assert.Equal(expected, r.connectResult);
		Assert.Equal(code, r.serverCode);
	}

	[Fact]
	public void DailyQuestHandlersAnswerTheirOwnConnectServerEvent()
	{
		using var kit = new TestKit();
		SignUp(kit);
		var go = new GameObject("Quests");
		go.AddComponent<GetDailyQuest>();
		go.AddComponent<ClaimDailyQuest>();
		var events = new List<GameEvent>();
		EventManager.AddListener<Ev.Server.SucessfulEvent>(e => events.Add(e));
		EventManager.AddListener<Ev.Server.FailedEvent>(e => events.Add(e));
		kit.Run(0.1f);

		EventManager.QueueEvent(new Ev.Server.ConnectServerEvent("GetDailyQuest", 0));
		Assert.True(kit.RunUntil(() => events.Count > 0, 10));
		// The extra frames give a second answer time to arrive if the other handler also took the
		// event; Assert.Single then shows it did not.
		kit.Run(0.2f);
		var got = Assert.IsType<Ev.Server.SucessfulEvent>(Assert.Single(events));
		Assert.Equal("GetDailyQuest", got.message);
		// The first quest's transaction id is what the claim events below must name.
		int id = (int)got._result["daily_quest_list"][0]["transaction_daily_quest_id"].n;

		events.Clear();
		EventManager.QueueEvent(new Ev.Server.ConnectServerEvent("ClaimDailyQuest", id));
		Assert.True(kit.RunUntil(() => events.Count > 0, 10));
		var claimed = Assert.IsType<Ev.Server.SucessfulEvent>(Assert.Single(events));
		Assert.Equal("ClaimDailyQuest", claimed.message);
		// The claim's reply already carries the updated item list, with a quantity above 10000 in
		// its first item.
		Assert.True(claimed._result["mobile_user_info"]["item_list"][0]["quantity"].n > 10000);

		// A second claim is an ERROR code: the handler queues FailedEvent.
		events.Clear();
		EventManager.QueueEvent(new Ev.Server.ConnectServerEvent("ClaimDailyQuest", id));
		Assert.True(kit.RunUntil(() => events.Count > 0, 10));
		Assert.Equal("ClaimDailyQuest", Assert.IsType<Ev.Server.FailedEvent>(Assert.Single(events)).message);
	}
}
