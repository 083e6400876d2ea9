// Stand-in for the game server: one player's state, kept in memory while the server runs.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	/// <summary>
	/// Coins are item 1. Every reward the player may take (daily bonus, ad boosts, messages,
	/// friend tiers, daily quests, gifts) is an open transaction: an id with a key saying what it
	/// is for and the coins it pays. Claiming moves the id to claimed, so a second claim is
	/// refused.
	/// </summary>
	class Player
	{
		public string username;
		public string sessionKey;
		public string fbID = string.Empty;
		public double coins = 10000;
		/// <summary>Sum of the coins spent, compared with SMLevelInfo's paided_money.</summary>
		public double exp;

		/// <summary>The daily bonus can be taken from this moment (UTC) on.</summary>
		public DateTime dailyReady = DateTime.MinValue;
		public DateTime loginDay = DateTime.MinValue;
		public int combo;
		public DateTime spendDay = DateTime.MinValue;
		public double spentToday;

		public readonly HashSet<string> friends = new HashSet<string>();
		public readonly List<JObject> messages = new List<JObject>();
		public readonly List<JObject> gifts = new List<JObject>();

		/// <summary>Transaction id by key, so asking twice for the same reward gives the same id.</summary>
		public readonly Dictionary<string, int> transactions = new Dictionary<string, int>();
		public readonly Dictionary<int, KeyValuePair<string, double>> open = new Dictionary<int, KeyValuePair<string, double>>();
		public readonly HashSet<int> claimed = new HashSet<int>();

		public void Spend(double spend)
		{
			if (spendDay != DateTime.UtcNow.Date)
			{
				spendDay = DateTime.UtcNow.Date;
				spentToday = 0;
			}
			spentToday += spend;
			exp += spend;
		}
	}
}
