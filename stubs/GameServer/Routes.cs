// Stand-in for the game server: the mobile-service paths the client posts to, and their replies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	/// <summary>
	/// ServerConnect's paths answer "code" 2000 on success and a 4xxx code with a "result" text
	/// otherwise (the codes SMResult names where one fits). SeverConnect's gift and purchase paths
	/// answer 200 or 400, the codes their callers test.
	/// </summary>
	public partial class Server
	{
		const int OK = 2000;
		const int ERR_AUTH_FAILED = 4103;
		const int ERR_PGINPUT_INCOMPLETE = 4106;
		const int ERR_GAME_PLAY_BALANCE_NOT_FOUND = 4205;
		const int ERR_ITEM_NOT_FOUND = 4211;
		const int ERR_MOBILE_USER_NOT_FOUND = 4700;
		const int ERR_FB_ID_NOT_FOUND = 4703;
		const int ERR_MOBILE_USER_IS_EXIST_FB_ID = 4704;
		const int ALREADY_GOT_LOGIN_BONUS = 4802;
		/// <summary>SMResult names no other code for a reward taken before, so a second claim answers this one too.</summary>
		const int ERR_ALREADY_CLAIMED = ALREADY_GOT_LOGIN_BONUS;
		const int ERR_DAILY_BONUS_NOT_READY = 4812;
		const int GIFT_OK = 200;
		const int GIFT_FAILED = 400;

		/// <summary>World order of SlotLevelManger's unlock indices; game_theme_id is index + 1.</summary>
		static readonly string[] kWorlds = { "galaxy", "burnout", "africa", "wizard", "blit", "western", "ninja", "zombie" };
		static readonly int[] kDailyBonusCoins = { 1000, 2000, 5000, 10000, 20000 };
		static readonly int[] kLoginBoostPercent = { 5, 10, 15, 20, 25 };
		static readonly int[,] kFriendTiers = { { 1, 1000 }, { 5, 5000 }, { 10, 10000 }, { 20, 25000 } };
		static readonly string[] kQuestNames = { "Log in today", "Spend 1000 coins today" };
		static readonly int[,] kQuests = { { 0, 500 }, { 1000, 1000 } };
		const double kDailyBonusHours = 4;

		readonly Dictionary<string, Player> _players = new Dictionary<string, Player>(StringComparer.OrdinalIgnoreCase);
		readonly Random _random = new Random();
		int _nextID = 1;

		Server()
		{
			_routes = new Dictionary<string, Func<Request, JObject>>
			{
				{ "signup", SignUp },
				{ "authenticate", Authenticate },
				{ "bindfacebook", BindFacebook },
				{ "getgamebalance", GetGameBalance },
				{ "getdailybonus", r => WithPlayer(r, GetDailyBonus) },
				{ "claimdailybonus", r => WithPlayer(r, p => ClaimDailyBonus(p, r)) },
				{ "getloginbonus", r => WithPlayer(r, GetLoginBonus) },
				{ "getadsloginbonus", r => WithPlayer(r, p => AdTransaction(p, "adlogin:" + DateTime.UtcNow.Date.ToString("yyyyMMdd"))) },
				{ "claimadsloginbonus", r => WithPlayer(r, p => ClaimReply(p, "adlogin", r.Num("transaction_watch_ads_id"))) },
				{ "sendcoin", r => WithPlayer(r, p => SendCoin(r, p)) },
				{ "getadsbigwin", r => WithPlayer(r, p => AdTransaction(p, "adbigwin:" + _nextID)) },
				{ "claimadsbigwin", r => WithPlayer(r, p => ClaimReply(p, "adbigwin", r.Num("transaction_watch_ads_id"))) },
				{ "getmessage", r => WithPlayer(r, p => Reply(OK, "message_list", new JArray(p.messages.Select(m => m.DeepClone())))) },
				{ "readmessage", r => WithPlayer(r, p => ReadMessage(r, p)) },
				{ "claimmessage", r => WithPlayer(r, p => ClaimMessage(r, p)) },
				{ "getfriendbonuslist", r => WithPlayer(r, GetFriendBonusList) },
				{ "claimfriendbonus", r => WithPlayer(r, p => ClaimReply(p, "friend", r.Num("transaction_friend_bonus_id"))) },
				{ "updatefriendwithfacebook", r => WithPlayer(r, p => UpdateFriends(r, p)) },
				{ "getdailyquest", r => WithPlayer(r, GetDailyQuest) },
				{ "claimdailyquest", r => WithPlayer(r, p => ClaimReply(p, "quest", r.Num("transaction_daily_quest_id"))) },
				{ "syncgameplay", r => Reply(OK) },
				{ "getgiftlist", r => WithGiftPlayer(r, p => Reply(GIFT_OK, "gift_list", new JArray(p.gifts.Select(g => g.DeepClone())))) },
				{ "claimgift", r => WithGiftPlayer(r, p => ClaimGift(r, p)) },
				{ "sendgift", r => WithGiftPlayer(r, p => SendGift(r, p)) },
				{ "addtransactionpurchase", r => WithGiftPlayer(r, p => Purchase(r, p)) },
			};
		}

		#region Replies

		static JObject Reply(int code, string key = null, JToken value = null)
		{
			var reply = new JObject { ["code"] = code, ["result"] = "OK" };
			if (key != null) reply[key] = value;
			return reply;
		}

		static JObject Error(int code, string text)
		{
			return new JObject { ["code"] = code, ["result"] = text };
		}

		static JToken Number(double d)
		{
			return d == Math.Floor(d) && Math.Abs(d) < 1e15 ? (JToken)(long)d : d;
		}

		static string ResourcePath(string file)
		{
			return Path.Combine(AppContext.BaseDirectory, "Resources", file);
		}

		/// <summary>SMLevelInfo's level_infos, read from the output's Resources at each call.</summary>
		static JArray LevelInfos()
		{
			string path = ResourcePath("SMLevelInfo.txt");
			return File.Exists(path) ? (JArray)Parse(File.ReadAllText(path))["level_infos"] : new JArray();
		}

		/// <summary>
		/// Coins as item 1, lv (the highest level whose paided_money the exp reaches), exp, and
		/// unlock_theme: every world, "is_unlock" on galaxy and on each world a level up to lv names.
		/// </summary>
		static JObject MobileUserInfo(Player p)
		{
			JArray levels = LevelInfos();
			int lv = 1;
			foreach (JToken info in levels)
			{
				if ((double)info["paided_money"] <= p.exp) lv = Math.Max(lv, (int)info["level"]);
			}
			var unlocked = new HashSet<string> { kWorlds[0] };
			foreach (JToken info in levels)
			{
				if ((int)info["level"] <= lv) unlocked.Add(((string)info["unlock_world"] ?? string.Empty).ToLowerInvariant());
			}
			var themes = new JArray();
			for (int i = 0; i < kWorlds.Length; i++)
			{
				var theme = new JObject { ["game_theme_id"] = i + 1 };
				if (unlocked.Contains(kWorlds[i])) theme["is_unlock"] = 1;
				themes.Add(theme);
			}
			return new JObject
			{
				["item_list"] = new JArray(new JObject { ["item_id"] = 1, ["quantity"] = Number(p.coins) }),
				["lv"] = lv,
				["exp"] = Number(p.exp),
				["unlock_theme"] = themes,
			};
		}

		static JObject UserReply(Player p)
		{
			JObject reply = Reply(OK);
			reply["username"] = p.username;
			reply["session_key"] = p.sessionKey;
			reply["mobile_user_info"] = MobileUserInfo(p);
			return reply;
		}

		#endregion

		#region Players and rewards

		Player NewPlayer(string username, string sessionKey)
		{
			var p = new Player { username = username, sessionKey = sessionKey };
			_players[username] = p;
			int id = Offer(p, "msg:welcome", 1000);
			p.messages.Add(new JObject
			{
				["id"] = id.ToString(),
				["title"] = "Welcome",
				["message"] = "Here are some coins to start with.",
				["item_list"] = new JArray(new JObject { ["item_id"] = 1, ["quantity"] = 1000 }),
				["is_claim_item"] = 0,
			});
			AddGift(p, 1, 500, string.Empty);
			return p;
		}

		static string NewKey()
		{
			return Guid.NewGuid().ToString("N");
		}

		/// <summary>
		/// The player named by "username". One the server does not know (it keeps no state between
		/// runs) is made anew, keeping the client's session key. A session key that is sent must
		/// match the player's.
		/// </summary>
		JObject WithPlayer(Request r, Func<Player, JObject> handler)
		{
			string username = r["username"];
			if (string.IsNullOrEmpty(username)) return Error(ERR_MOBILE_USER_NOT_FOUND, "username missing");
			string key = r["session_key"];
			Player p;
			if (!_players.TryGetValue(username, out p)) p = NewPlayer(username, string.IsNullOrEmpty(key) ? NewKey() : key);
			if (!string.IsNullOrEmpty(key) && key != p.sessionKey) return Error(ERR_AUTH_FAILED, "session expired, please log in again");
			return handler(p);
		}

		JObject WithGiftPlayer(Request r, Func<Player, JObject> handler)
		{
			Player p;
			string username = r["username"];
			if (string.IsNullOrEmpty(username) || !_players.TryGetValue(username, out p)) return Error(GIFT_FAILED, "player not found");
			return handler(p);
		}

		int Offer(Player p, string key, double coins)
		{
			int id;
			if (!p.transactions.TryGetValue(key, out id))
			{
				id = _nextID++;
				p.transactions[key] = id;
				p.open[id] = new KeyValuePair<string, double>(key, coins);
			}
			return id;
		}

		/// <summary>0 when paid out, else the error code: already claimed or no such transaction.</summary>
		static int Claim(Player p, string kind, double id)
		{
			KeyValuePair<string, double> reward;
			if (!p.open.TryGetValue((int)id, out reward) || !reward.Key.StartsWith(kind + ":"))
			{
				return p.claimed.Contains((int)id) ? ERR_ALREADY_CLAIMED : ERR_ITEM_NOT_FOUND;
			}
			p.open.Remove((int)id);
			p.claimed.Add((int)id);
			p.coins += reward.Value;
			return 0;
		}

		static JObject ClaimReply(Player p, string kind, double id)
		{
			int error = Claim(p, kind, id);
			if (error == ERR_ALREADY_CLAIMED) return Error(error, "reward already claimed");
			if (error != 0) return Error(error, "transaction not found");
			return Reply(OK, "mobile_user_info", MobileUserInfo(p));
		}

		void AddGift(Player p, int type, double coins, string fromFbID)
		{
			int id = Offer(p, "gift:" + _nextID, coins);
			p.gifts.Add(new JObject
			{
				["transactiongift_id"] = id.ToString(),
				["gifttype_id"] = type,
				["coin"] = Number(coins),
				["from_fbid"] = fromFbID,
			});
		}

		#endregion

		#region Account

		JObject SignUp(Request r)
		{
			string fbID = r["fb_id"];
			Player p = string.IsNullOrEmpty(fbID) ? null : _players.Values.FirstOrDefault(x => x.fbID == fbID);
			if (p == null)
			{
				p = NewPlayer("u" + NewKey().Substring(0, 10), NewKey());
				p.fbID = fbID ?? string.Empty;
			}
			else
			{
				p.sessionKey = NewKey();
			}
			return UserReply(p);
		}

		JObject Authenticate(Request r)
		{
			string fbID = r["fb_id"];
			string username = r["username"];
			Player p;
			if (!string.IsNullOrEmpty(fbID))
			{
				p = _players.Values.FirstOrDefault(x => x.fbID == fbID);
				if (p == null) return Error(ERR_FB_ID_NOT_FOUND, "no player with this facebook id");
			}
			else if (!string.IsNullOrEmpty(username))
			{
				if (!_players.TryGetValue(username, out p)) p = NewPlayer(username, NewKey());
			}
			else
			{
				return Error(ERR_PGINPUT_INCOMPLETE, "username or fb_id missing");
			}
			p.sessionKey = NewKey();
			return UserReply(p);
		}

		JObject BindFacebook(Request r)
		{
			return WithPlayer(r, p =>
			{
				string fbID = r["facebook_id"];
				if (string.IsNullOrEmpty(fbID)) return Error(ERR_PGINPUT_INCOMPLETE, "facebook_id missing");
				if (_players.Values.Any(x => x != p && x.fbID == fbID)) return Error(ERR_MOBILE_USER_IS_EXIST_FB_ID, "facebook id belongs to another player");
				p.fbID = fbID;
				return Reply(OK, "mobile_user_list", new JArray(new JObject { ["username"] = p.username }));
			});
		}

		/// <summary>The SMPointInfo document as it is now in the output's Resources, with a code.</summary>
		JObject GetGameBalance(Request r)
		{
			string path = ResourcePath("SMPointInfo.txt");
			if (!File.Exists(path)) return Error(ERR_GAME_PLAY_BALANCE_NOT_FOUND, "game balance not found");
			JObject reply = Reply(OK);
			reply.Merge(Parse(File.ReadAllText(path)));
			reply["code"] = OK;
			return reply;
		}

		#endregion

		#region Bonuses

		/// <summary>
		/// Ready: an open transaction with five choices and the one drawn (no "timeremain" in the
		/// text, the client looks for it). Not ready: 4812 with the seconds left.
		/// </summary>
		JObject GetDailyBonus(Player p)
		{
			DateTime now = DateTime.UtcNow;
			if (now < p.dailyReady)
			{
				JObject wait = Error(ERR_DAILY_BONUS_NOT_READY, "daily bonus not ready yet");
				wait["dailybonus"] = new JObject { ["timeremain"] = (long)(p.dailyReady - now).TotalSeconds };
				return wait;
			}
			int id = Offer(p, "daily:" + p.dailyReady.Ticks, kDailyBonusCoins[_random.Next(kDailyBonusCoins.Length)]);
			var choices = new JArray();
			for (int i = 0; i < kDailyBonusCoins.Length; i++)
			{
				choices.Add(new JObject { ["id"] = i + 1, ["item_id"] = 1, ["quantity"] = kDailyBonusCoins[i] });
			}
			return Reply(OK, "dailybonus", new JObject
			{
				["transaction_daily_bonus_id"] = id,
				["choices"] = choices,
				["got_choice_id"] = Array.IndexOf(kDailyBonusCoins, (int)p.open[id].Value) + 1,
			});
		}

		/// <summary>Pays the drawn choice; "timeremain" is then the Unix time the next one is ready.</summary>
		JObject ClaimDailyBonus(Player p, Request r)
		{
			JObject reply = ClaimReply(p, "daily", r.Num("transaction_daily_bonus_id"));
			if ((int)reply["code"] != OK) return reply;
			p.dailyReady = DateTime.UtcNow.AddHours(kDailyBonusHours);
			reply["dailybonus"] = new JObject { ["timeremain"] = (long)(p.dailyReady - DateTime.UnixEpoch).TotalSeconds };
			return reply;
		}

		/// <summary>
		/// Once a UTC day. The combo grows on consecutive days (1..5, then again from 1) and starts
		/// over after a missed day. The day's boost is in percent; the table's are fractions.
		/// </summary>
		JObject GetLoginBonus(Player p)
		{
			DateTime today = DateTime.UtcNow.Date;
			if (p.loginDay == today)
			{
				JObject taken = Error(ALREADY_GOT_LOGIN_BONUS, "login bonus already taken today");
				taken["getloginbonus"] = new JObject { ["boost_coin_percentage"] = kLoginBoostPercent[p.combo - 1] };
				return taken;
			}
			p.combo = p.loginDay == today.AddDays(-1) ? p.combo % kLoginBoostPercent.Length + 1 : 1;
			p.loginDay = today;
			var days = new JObject();
			for (int i = 0; i < kLoginBoostPercent.Length; i++)
			{
				days[(i + 1).ToString()] = new JObject { ["boost_coin_percentage"] = kLoginBoostPercent[i] / 100d };
			}
			return Reply(OK, "loginbonus", new JObject
			{
				["getloginbonus"] = new JObject { ["boost_coin_percentage"] = kLoginBoostPercent[p.combo - 1], ["combo_login_day"] = p.combo },
				["loginbonus_item_list"] = days,
			});
		}

		/// <summary>An ad to watch: its transaction id, as text (the client int.Parse-s it).</summary>
		JObject AdTransaction(Player p, string key)
		{
			return Reply(OK, "transaction_watch_ads_id", Offer(p, key, 0).ToString());
		}

		/// <summary>total_coin is taken as the new balance, spend_coin adds to exp. A win of five times the spend or more may be boosted by an ad.</summary>
		JObject SendCoin(Request r, Player p)
		{
			if (r["total_coin"] == null) return Error(ERR_PGINPUT_INCOMPLETE, "total_coin missing");
			double spend = r.Num("spend_coin");
			p.coins = r.Num("total_coin");
			p.Spend(spend);
			JObject reply = Reply(OK, "mobile_user_info", MobileUserInfo(p));
			reply["can_watch_ads"] = spend > 0 && r.Num("gain_coin") >= 5 * spend ? 1 : 0;
			return reply;
		}

		#endregion

		#region Inbox, friends, quests

		JObject ReadMessage(Request r, Player p)
		{
			JObject message = p.messages.FirstOrDefault(m => (string)m["id"] == r["message_id"]);
			if (message == null) return Error(ERR_ITEM_NOT_FOUND, "message not found");
			message["is_read"] = 1;
			return Reply(OK);
		}

		JObject ClaimMessage(Request r, Player p)
		{
			JObject message = p.messages.FirstOrDefault(m => (string)m["id"] == r["message_id"]);
			if (message == null) return Error(ERR_ITEM_NOT_FOUND, "message not found");
			JObject reply = ClaimReply(p, "msg", r.Num("message_id"));
			if ((int)reply["code"] == OK)
			{
				message["is_read"] = 1;
				message["is_claim_item"] = 1;
			}
			return reply;
		}

		/// <summary>Each tier reached by the number of friends has a transaction; a claimed one says so.</summary>
		JObject GetFriendBonusList(Player p)
		{
			var list = new JArray();
			for (int i = 0; i < kFriendTiers.GetLength(0); i++)
			{
				var tier = new JObject { ["total_friends"] = kFriendTiers[i, 0], ["quantity"] = kFriendTiers[i, 1] };
				if (p.friends.Count >= kFriendTiers[i, 0])
				{
					int id = Offer(p, "friend:" + i, kFriendTiers[i, 1]);
					var transaction = new JObject { ["id"] = id };
					if (p.claimed.Contains(id)) transaction["is_claim"] = 1;
					tier["transaction_friend_bonus"] = transaction;
				}
				list.Add(tier);
			}
			return Reply(OK, "friend_bonus_list", list);
		}

		JObject UpdateFriends(Request r, Player p)
		{
			var ids = r.input["fb_id_list"] as JArray;
			if (ids == null) return Error(ERR_PGINPUT_INCOMPLETE, "fb_id_list missing");
			foreach (JToken id in ids) p.friends.Add(id.ToString());
			return Reply(OK);
		}

		/// <summary>Today's quests; a quest whose target is met has a transaction and is_claim 0 or 1.</summary>
		JObject GetDailyQuest(Player p)
		{
			string day = DateTime.UtcNow.Date.ToString("yyyyMMdd");
			double spent = p.spendDay == DateTime.UtcNow.Date ? p.spentToday : 0;
			var list = new JArray();
			for (int i = 0; i < kQuestNames.Length; i++)
			{
				var quest = new JObject { ["daily_name"] = kQuestNames[i], ["got_item_quantity"] = kQuests[i, 1].ToString() };
				if (spent >= kQuests[i, 0])
				{
					int id = Offer(p, "quest:" + day + ":" + i, kQuests[i, 1]);
					quest["transaction_daily_quest_id"] = id;
					quest["is_claim"] = p.claimed.Contains(id) ? 1 : 0;
				}
				list.Add(quest);
			}
			return Reply(OK, "daily_quest_list", list);
		}

		#endregion

		#region Gifts and purchases (SeverConnect: 200 / 400)

		JObject ClaimGift(Request r, Player p)
		{
			int error = Claim(p, "gift", r.Num("transactiongift_id"));
			if (error != 0) return Error(GIFT_FAILED, error == ERR_ALREADY_CLAIMED ? "gift already claimed" : "gift not found");
			p.gifts.RemoveAll(g => (string)g["transactiongift_id"] == r["transactiongift_id"]);
			return Reply(GIFT_OK, "totalcoin", Number(p.coins));
		}

		/// <summary>A gift of 100 coins to each player whose Facebook id is named.</summary>
		JObject SendGift(Request r, Player p)
		{
			var ids = r.input["sendgift_to_fbid"] as JArray ?? new JArray();
			foreach (JToken id in ids)
			{
				Player friend = _players.Values.FirstOrDefault(x => x.fbID.Length > 0 && x.fbID == id.ToString());
				if (friend != null) AddGift(friend, 2, 100, p.fbID);
			}
			return Reply(GIFT_OK);
		}

		/// <summary>
		/// Adds the coins the product names (the number in its product id) once per order;
		/// a repeated order answers the same transaction without paying again.
		/// </summary>
		JObject Purchase(Request r, Player p)
		{
			MatchCollection digits = Regex.Matches(r["product_id"] ?? string.Empty, "[0-9]+");
			int id = Offer(p, "order:" + (r["order_id"] ?? string.Empty), digits.Count > 0 ? double.Parse(digits[digits.Count - 1].Value) : 0);
			Claim(p, "order", id);
			JObject reply = Reply(GIFT_OK, "transaction_id", id.ToString());
			reply["coin"] = Number(p.coins);
			return reply;
		}

		#endregion
	}
}
