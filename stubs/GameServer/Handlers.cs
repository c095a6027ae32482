// The game server's stand-in: the in-memory user records and the key → handler table that answers each request
// with the json_recv_base (ret_code, data) that the client's NetworkTableController handler for that key reads.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Row = System.Collections.Generic.Dictionary<string, string>;

namespace GameServer
{
	class Fail : Exception
	{
		public Fail(string code) : base(code) { }
	}

	class User
	{
		public string idx, user_key, session = "", nick, country, device, fb, otp, game, infinityFlag, lastDay = "", lastLogin, half;
		public int days, monthDays;
		public long booster;
		public Dictionary<string, long> g = new Dictionary<string, long>();
		public List<Row> chars = new List<Row>(), inven = new List<Row>(), pets = new List<Row>(), msgs = new List<Row>(), stages = new List<Row>(), endQuests = new List<Row>(), dayQuests = new List<Row>();
		public List<string> friends = new List<string>(), asks = new List<string>(), prized = new List<string>(), sns = new List<string>(), firstCash = new List<string>(), starPaid = new List<string>();
		public Dictionary<string, long> cool = new Dictionary<string, long>(), eventCount = new Dictionary<string, long>(), scores = new Dictionary<string, long>();
		public Dictionary<string, Row> infinity = new Dictionary<string, Row>();
	}

	static class Handlers
	{
		// What a new player starts with: goods, and the character, weapon, armor and card ids of the shipped tables (002_LANVAREX/Resources/Table);
		// beside them (item id, level, amount) a level-3 card, a second card of its star and the material that card merge and crafting take.
		static readonly Dictionary<string, long> StartGoods = new Dictionary<string, long> { { "money", 10000 }, { "cash", 700 }, { "coin", 6 }, { "plus_coin", 0 }, { "up_stone", 10 }, { "clear_ticket", 3 }, { "max_inven", 30 }, { "max_coin", 6 }, { "tutorial", 0 }, { "send_friend", 0 }, { "del_friend", 0 } };
		const string StartCharacter = "3010001", StartWeapon = "4010001", StartArmor = "5000001", StartCard = "6000001";
		static readonly string[][] StartItems = { new[] { "6000001", "3", "1" }, new[] { "6000003", "1", "1" }, new[] { "7300001", "1", "10" } };
		// Stand-in amounts where no table names one: (inven_type, amount) of a daily login, a friend gift, an SNS post, a free gift, the
		// bonus for all three daily quests; and the mandu of an infinity run (normal, hard) as its panel shows them.
		static readonly long[] LoginReward = { 3, 1 }, FriendGift = { 3, 1 }, SnsReward = { 2, 1 }, FreeGift = { 1, 100 }, DayQuestBonus = { 2, 10 }, InfinityMandu = { 2, 3 };
		const long CoinSeconds = 360, Cooldown = 1800, MaxFriends = 50;

		static readonly List<User> users = new List<User>();
		static readonly Random random = new Random();
		static long seq = 1000;
		static readonly string[] open = { "user_chk", "user_join", "user_login", "user_devices_in", "user_out" };
		static readonly Dictionary<string, Func<JObject, User, object>> table = new Dictionary<string, Func<JObject, User, object>>();

		public static string Answer(string key, string json)
		{
			lock (users)
			{
				try
				{
					Func<JObject, User, object> handler;
					if (!table.TryGetValue(key, out handler)) throw new Fail("E_NULL_POST");
					JObject q = string.IsNullOrEmpty(json) ? new JObject() : JObject.Parse(json);
					User u = open.Contains(key) ? null : Session(q);
					return Reply("RET_OK", JsonConvert.SerializeObject(handler(q, u)));
				}
				catch (Fail f)
				{
					return Reply("RET_FAIL", f.Message);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(key + ": " + e);
					return Reply("RET_FAIL", "E_TB_CONNECTION");
				}
			}
		}

		static string Reply(string ret_code, string data) { return JsonConvert.SerializeObject(new { ret_code, data }); }

		static string S(JObject q, string k) { return q[k] == null ? string.Empty : q[k].ToString(); }
		static long N(string s) { long v; return long.TryParse(s, out v) ? v : 0; }
		static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
		static string Today() { return DateTime.UtcNow.ToString("yyyyMMdd"); }
		static string Date(long addSeconds = 0) { return DateTime.UtcNow.AddSeconds(addSeconds).ToString("yyyy-MM-dd HH:mm:ss"); }
		static string Next() { return (++seq).ToString(); }
		static Row R(params object[] kv) { Row r = new Row(); for (int i = 0; i < kv.Length; i += 2) r[(string)kv[i]] = Convert.ToString(kv[i + 1]); return r; }
		static List<string> Indexs(JObject q) { JObject o = q["indexs"] as JObject; return o == null ? new List<string>() : o.Properties().Select(p => p.Value.ToString()).ToList(); }
		static User Find(string idx) { return users.FirstOrDefault(x => x.idx == idx); }
		static Row Item(User u, string inven_idx) { Row r = u.inven.FirstOrDefault(x => x["inven_idx"] == inven_idx); if (r == null) throw new Fail("E_NOT_ITEM"); return r; }
		static Row UseChar(User u) { return u.chars.First(c => c["use_chk"] == "1"); }
		static Row Char(User u, string char_id) { Row c = u.chars.FirstOrDefault(x => x["char_id"] == char_id); if (c == null) throw new Fail("E_NOT_CHARACTER"); return c; }
		static Row Pet(User u, string pet_id) { Row p = u.pets.FirstOrDefault(x => x["pet_id"] == pet_id); if (p == null) throw new Fail("E_NO_PET"); return p; }

		static User Session(JObject q)
		{
			User u = Find(S(q, "user_idx"));
			if (u == null) throw new Fail("E_NO_USER");
			if (u.session == string.Empty || u.session != S(q, "session_key")) throw new Fail("E_INVALID_SESSION");
			return u;
		}

		static void Spend(User u, string goods, long amount, string error)
		{
			if (amount <= 0) return;
			if (goods == "coin")
			{
				Refill(u);
				if (u.g["coin"] + u.g["plus_coin"] < amount) throw new Fail(error);
				long fromCoin = Math.Min(amount, u.g["coin"]);
				u.g["coin"] -= fromCoin;
				u.g["plus_coin"] -= amount - fromCoin;
				return;
			}
			if (u.g[goods] < amount) throw new Fail(error);
			u.g[goods] -= amount;
		}

		/// <summary>Checks each cost (goods, amount, error in turn) before any is spent.</summary>
		static void Pay(User u, params object[] costs)
		{
			Refill(u);
			for (int i = 0; i < costs.Length; i += 3)
				if (Convert.ToInt64(costs[i + 1]) > ((string)costs[i] == "coin" ? u.g["coin"] + u.g["plus_coin"] : u.g[(string)costs[i]])) throw new Fail((string)costs[i + 2]);
			for (int i = 0; i < costs.Length; i += 3) Spend(u, (string)costs[i], Convert.ToInt64(costs[i + 1]), (string)costs[i + 2]);
		}

		static long Stuff(User u, string id) { return u.inven.Where(x => x["item_id"] == id).Sum(x => N(x["amount"])); }

		/// <summary>Takes an amount of a stackable item (Give's stacks) from the inventory.</summary>
		static void Take(User u, string id, long need)
		{
			if (Stuff(u, id) < need) throw new Fail("E_STUFF_LACK");
			foreach (Row stack in u.inven.Where(x => x["item_id"] == id).ToList())
			{
				long take = Math.Min(need, N(stack["amount"]));
				stack["amount"] = (N(stack["amount"]) - take).ToString();
				need -= take;
				if (stack["amount"] == "0") u.inven.Remove(stack);
			}
		}

		static void Refill(User u)
		{
			long now = Now();
			if (u.g["coin"] >= u.g["max_coin"]) { u.g["coin_charge_time"] = now; return; }
			long n = (now - u.g["coin_charge_time"]) / CoinSeconds;
			u.g["coin"] = Math.Min(u.g["max_coin"], u.g["coin"] + n);
			u.g["coin_charge_time"] = u.g["coin"] >= u.g["max_coin"] ? now : u.g["coin_charge_time"] + n * CoinSeconds;
		}

		static Row Res(User u)
		{
			Refill(u);
			Row r = u.g.ToDictionary(p => p.Key, p => p.Value.ToString());
			r["db_time"] = Now().ToString();
			r["nick_name"] = u.nick;
			r["use_char"] = UseChar(u)["char_id"];
			r["country"] = u.country;
			return r;
		}

		// The shipped table that holds an item id, and its inventory type.
		static readonly string[][] ItemTables = { new[] { "Table_Weapon", "10" }, new[] { "Table_Armor", "11" }, new[] { "Table_Card", "12" }, new[] { "Table_Stuff", "13" } };
		static string TableOf(string inven_type) { return ItemTables.First(t => t[1] == inven_type)[0]; }
		static string TypeOf(string id) { string[] t = ItemTables.FirstOrDefault(x => Tables.Row(x[0], "Id", id) != null); return t == null ? "0" : t[1]; }

		static Row Msg(User u, string subject, long inven_type, string prize, long amount)
		{
			Row m = R("msg_idx", Next(), "subject", subject, "inven_type", inven_type, "prize", prize, "amount", amount, "state", "0", "end_date", Date(7 * 86400));
			u.msgs.Add(m);
			return m;
		}

		/// <summary>Gives goods or items; returns the inventory rows that were added or changed.</summary>
		static List<Row> Give(User u, long inven_type, string id, long amount)
		{
			List<Row> changed = new List<Row>();
			string[] goods = { null, "money", "cash", "plus_coin", "up_stone" };
			if (inven_type >= 1 && inven_type <= 4) u.g[goods[inven_type]] += amount;
			else if (inven_type == 20) u.g["clear_ticket"] += amount;
			else if (inven_type >= 5 && inven_type <= 8) Msg(u, "booster", inven_type, id, amount);
			else if (inven_type == 14) AddPet(u, id);
			else if (inven_type == 13 && u.inven.Any(x => x["item_id"] == id))
			{
				Row stack = u.inven.First(x => x["item_id"] == id);
				stack["amount"] = (N(stack["amount"]) + amount).ToString();
				changed.Add(stack);
			}
			else if (inven_type >= 10 && inven_type <= 13)
			{
				if (u.inven.Count + (inven_type == 13 ? 1 : amount) > u.g["max_inven"]) throw new Fail("E_MAX_INVEN");
				for (long i = 0; i < (inven_type == 13 ? 1 : amount); i++)
				{
					Row item = R("inven_idx", Next(), "user_idx", u.idx, "inven_type", inven_type, "item_id", id, "level", 1, "amount", inven_type == 13 ? amount : 1, "max_amount", inven_type == 13 ? 999 : 1, "flag", 0, "fail_count", 0);
					u.inven.Add(item);
					changed.Add(item);
				}
			}
			return changed;
		}

		static void AddPet(User u, string pet_id)
		{
			if (u.pets.Any(p => p["pet_id"] == pet_id)) throw new Fail("E_HAVE_PET");
			u.pets.Add(R("user_idx", u.idx, "pet_id", pet_id, "level", 1, "use_chk", 0, "fail_count", 0));
		}

		static void AddChar(User u, string char_id, string weapon_idx, string armor_idx, bool use)
		{
			if (u.chars.Any(c => c["char_id"] == char_id)) throw new Fail("E_HAVE_CHARACTER");
			u.chars.Add(R("user_idx", u.idx, "char_id", char_id, "weapon_idx", weapon_idx, "armor_idx", armor_idx, "card_idx", 0, "level", 1, "exp", 0, "use_chk", use ? 1 : 0));
		}

		/// <summary>Pays a market product (Table_Market: cash, money, up_stone) and returns its row.</summary>
		static Row Buy(User u, string product_code)
		{
			Row p = Tables.Row("Table_Market", "product_code", product_code);
			if (p == null) throw new Fail("E_NOT_PRODUCT");
			Pay(u, "cash", Tables.Num(p, "cash"), "E_CASH_LACK", "money", Tables.Num(p, "money"), "E_MONEY_LACK", "up_stone", Tables.Num(p, "up_stone"), "E_UP_STONE_LACK");
			return p;
		}

		/// <summary>A store purchase: the receipt must name the product and (Google) carry a signature.</summary>
		static Row StoreBuy(JObject q, User u, bool google)
		{
			Row p = Tables.Row("Table_Market", "product_code", S(q, "product_code"));
			if (p == null) throw new Fail("E_NOT_PRODUCT");
			if (google && S(q, "signature") == string.Empty) throw new Fail("E_SIGNATURE");
			if (!S(q, "receipt").Contains(S(q, "product_code"))) throw new Fail("E_MARKET_RECEIPT");
			u.firstCash.Add(S(q, "product_code"));
			return p;
		}

		// Characters sold as character001..006 (004..006 the same three at a sale price), in the client's order.
		static readonly string[] MarketCharacters = { "3020001", "3030001", "3040001" };

		// The card sets and the single card draw each is priced against (Table_Gacha): a set is as many draws as its price buys of that draw.
		static readonly Dictionary<string, string> CardSets = new Dictionary<string, string> { { "booster_05", "booster_03" }, { "booster_06", "booster_04" } };

		static Row Gacha(User u, string code, bool free, bool rebuy)
		{
			Row g = Tables.Row("Table_Gacha", "booster_code", code);
			if (g == null) throw new Fail("E_NOT_BOOSTER_CODE");
			bool stuff = Tables.Num(g, "money") > 0;
			if (u.inven.Count >= u.g["max_inven"]) throw new Fail("E_MAX_INVEN");
			if (!free && stuff) Spend(u, "money", Tables.Num(g, "money"), "E_MONEY_LACK");
			if (!free && !stuff) Spend(u, "cash", Tables.Num(g, rebuy ? "price2" : "price1"), "E_CASH_LACK");
			List<Row> pool = Tables.Rows(stuff ? "Table_Stuff" : "Table_Card");
			if (pool.Count == 0) throw new Fail("E_NOT_BOOSTER_CODE");
			string id = pool[random.Next(pool.Count)]["Id"];
			Give(u, stuff ? 13 : 12, id, 1);
			return R("reward_type", stuff ? 13 : 12, "item_id", id, "amount", 1);
		}

		static List<Row> FreeTimes(User u)
		{
			return u.cool.Select(c => R("user_idx", u.idx, "contents_type", c.Key, "remain_time", Math.Max(0, c.Value - Now()))).ToList();
		}

		static void Free(User u, string contents_type)
		{
			if (u.cool.ContainsKey(contents_type) && u.cool[contents_type] > Now()) throw new Fail("E_FREE_TIME");
			u.cool[contents_type] = Now() + Cooldown;
		}

		/// <summary>Levels up an item or pet from its table rows (Id/pet_code and Level): ManaStone and LevelUpCoin paid, success in percent
		/// as the level-up popup shows it: LevelUpProbability, 5 more for each failure since the last success, 10 more after an ad (ads).</summary>
		static string LevelUp(User u, Row item, string tableName, string idColumn, string id, bool ads)
		{
			long level = N(item["level"]);
			Row now = Tables.Row(tableName, idColumn, id, "Level", level.ToString());
			if (now == null || Tables.Row(tableName, idColumn, id, "Level", (level + 1).ToString()) == null) throw new Fail("E_MAX_LEVEL");
			Pay(u, "up_stone", Tables.Num(now, "ManaStone"), "E_UP_STONE_LACK", "money", Tables.Num(now, "LevelUpCoin"), "E_MONEY_LACK");
			bool success = random.Next(100) < Tables.Num(now, "LevelUpProbability") + 5 * N(item["fail_count"]) + (ads ? 10 : 0);
			if (success) item["level"] = (level + 1).ToString();
			item["fail_count"] = success ? "0" : (N(item["fail_count"]) + 1).ToString();
			return success ? "1" : "0";
		}

		static string ItemLevelUp(User u, string index, bool ads)
		{
			Row item = Item(u, index);
			if (item["inven_type"] == "13") throw new Fail("E_NOT_ITEM");
			return LevelUp(u, item, TableOf(item["inven_type"]), "Id", item["item_id"], ads);
		}

		static object StageEnd(User u, JObject q, string[] stageTables, bool infinity)
		{
			if (u.game == null || u.game != S(q, "index")) throw new Fail("E_NOT_START");
			string stage_idx = u.game.Split('_')[1];
			u.game = null;
			bool victory = S(q, "flag") == "1";
			u.g["money"] += N(S(q, "money"));
			Row c = UseChar(u);
			c["exp"] = (N(c["exp"]) + N(S(q, "exp"))).ToString();
			// The level rises while the experience reaches the next Table_PCStat row's Exp (the sum of the NextExp before it).
			for (Row next; (next = Tables.Row("Table_PCStat", "Id", c["char_id"], "Level", (N(c["level"]) + 1).ToString())) != null && N(c["exp"]) >= Tables.Num(next, "Exp"); )
				c["level"] = next["Level"];
			List<Row> prize = new List<Row>(), items = new List<Row>(), mails = new List<Row>();
			Row stage = stageTables.Select(t => Tables.Row(t, "ID", stage_idx)).FirstOrDefault(r => r != null);
			for (int i = 1; victory && stage != null && i <= 3; i++)
			{
				string id = stage.ContainsKey("Reward" + i) ? stage["Reward" + i] : "0";
				if (id == "0" || random.Next(100) >= Tables.Num(stage, "Probability" + i)) continue;
				string type = TypeOf(id);
				if (type == "0") continue;
				GiveOrMail(u, N(type), id, Math.Max(1, Tables.Num(stage, "Reward" + i + "_Amount")), items, mails);
				prize.Add(R("reward", id, "inven_type", type));
			}
			// A win also pays the stage's clear reward, as the result lists it.
			if (victory && stage != null && stage.ContainsKey("ClearReward")) GiveStuff(u, stage["ClearReward"]);
			string scoreKey = (infinity ? "infinity_" : string.Empty) + stage_idx;
			u.scores[scoreKey] = Math.Max(u.scores.ContainsKey(scoreKey) ? u.scores[scoreKey] : 0, N(S(q, "score")));
			if (victory && !infinity && stageTables[0] == "Table_NormalStage")
			{
				long star = Enumerable.Range(1, 4).Count(i => S(q, "star" + i) == "1");
				Row s = u.stages.FirstOrDefault(x => x["stage_idx"] == stage_idx);
				if (s == null) u.stages.Add(s = R("user_idx", u.idx, "stage_idx", stage_idx, "star", 0));
				s["star"] = Math.Max(N(s["star"]), star).ToString();
				s["log_date"] = Date();
				// Each goal star (star1..star3) pays its StarReward, and star4 (all three) the AllStarReward, the first time it is sent for the stage.
				for (int i = 1; i <= 4; i++)
				{
					string key = stage_idx + "_" + i;
					if (S(q, "star" + i) != "1" || u.starPaid.Contains(key)) continue;
					u.starPaid.Add(key);
					GiveStuff(u, stage[i < 4 ? "StarReward" + i : "AllStarReward"]);
				}
			}
			return new Dictionary<string, object> { { "drop_clear_ticket", "0" }, { "stage_prize", prize }, { "resources", Res(u) }, { "msg_list", mails }, { "user_inven_list", items }, { "user_char_list", u.chars } };
		}

		/// <summary>Gives the goods of a Table_Stuff row (Type the goods, Value the amount), when the id names one.</summary>
		static void GiveStuff(User u, string id)
		{
			Row stuff = Tables.Row("Table_Stuff", "Id", id);
			if (stuff != null) Give(u, Tables.Num(stuff, "Type"), stuff["Id"], Tables.Num(stuff, "Value"));
		}

		/// <summary>Gives an item, or with the bag full sends it to the mailbox and lists that mail.</summary>
		static void GiveOrMail(User u, long type, string id, long amount, List<Row> items, List<Row> mails)
		{
			try { items.AddRange(Give(u, type, id, amount)); }
			catch (Fail f) when (f.Message == "E_MAX_INVEN") { mails.Add(Msg(u, "stage", type, id, amount)); }
		}

		/// <summary>A run's start: the stage's mandu, the boosters chosen (Table_Market prices) and, for a quick clear (ticket) of a stage
		/// with all its stars, one clear ticket.</summary>
		static object StageStart(User u, string stage_idx, string[] stageTables, bool ticket, List<string> boosters = null)
		{
			Row stage = stageTables.Select(t => Tables.Row(t, "ID", stage_idx)).FirstOrDefault(r => r != null);
			if (stage == null) throw new Fail("E_NOT_STAGE");
			if (N(UseChar(u)["level"]) < Tables.Num(stage, "OpenLevel")) throw new Fail("E_CHAR_LEVEL");
			if (ticket && !u.stages.Any(x => x["stage_idx"] == stage_idx && N(x["star"]) >= 4)) throw new Fail("E_NO_ALL_STAR");
			List<Row> items = (boosters ?? new List<string>()).Select(b => Tables.Row("Table_Market", "product_code", b) ?? throw new Fail("E_NOT_PRODUCT")).ToList();
			Pay(u, "clear_ticket", ticket ? 1 : 0, "E_TICKET_LACK", "coin", Tables.Num(stage, "Mandu"), "E_COIN_LACK",
				"money", items.Sum(b => Tables.Num(b, "money")), "E_MONEY_LACK", "cash", items.Sum(b => Tables.Num(b, "cash")), "E_CASH_LACK");
			u.game = Next() + "_" + stage_idx;
			return new { index = u.game, resources = Res(u) };
		}

		static Row FriendInfo(User u, string other)
		{
			User f = Find(other);
			return R("user_idx", u.idx, "friend_idx", f.idx, "nick_name", f.nick, "last_login_date", f.lastLogin, "use_char", UseChar(f)["char_id"], "stat", "1");
		}

		static Row Friend(User f)
		{
			return R("user_idx", f.idx, "nick_name", f.nick, "use_char", UseChar(f)["char_id"], "last_login_date", f.lastLogin, "char_level", UseChar(f)["level"]);
		}

		static object FriendLists(User u)
		{
			return new { request_friend_list = u.asks.Select(a => FriendInfo(u, a)), friend_list = u.friends.Select(f => FriendInfo(u, f)) };
		}

		static User Other(User u, JObject q)
		{
			User f = Find(S(q, "friend_idx"));
			if (f == null) throw new Fail("E_NO_USER");
			if (f == u) throw new Fail("E_IDX_MATCHING");
			return f;
		}

		static Row InfinityEntry(User x, string flag, int rank)
		{
			Row best = x.infinity[flag];
			return R("ranking_type", flag, "ranking", rank, "user_idx", x.idx, "nick_name", x.nick, "score", best["score"], "wave", best["wave"], "kill_count", best["kill_count"], "use_char", UseChar(x)["char_id"], "country", x.country);
		}

		static string[] EventTables(string kind) { return new[] { kind == "day" ? "Table_GuerrillaStage" : "Table_BossStage" }; }

		static void Login(User u)
		{
			u.session = Guid.NewGuid().ToString("N");
			u.lastLogin = Now().ToString();
			if (u.lastDay == Today()) return;
			u.lastDay = Today();
			// Days of attendance in this half of the month, as the attendance board counts them.
			string half = DateTime.UtcNow.ToString("yyyyMM") + (DateTime.UtcNow.Day <= 15 ? "1" : "2");
			u.days = u.half == half ? u.days + 1 : 1;
			u.half = half;
			u.prized.Clear();
			u.eventCount.Clear();
			u.sns.Clear();
			Msg(u, "MSG_LOGIN_BONUS", LoginReward[0], "0", LoginReward[1]);
			if (u.monthDays > 0) u.monthDays--;
			// The daily quests cleared today: the game picks its own three (DataManager.CreateTodayQuest).
			u.dayQuests = new List<Row>();
		}

		static Handlers()
		{
			// Account
			table["user_chk"] = (q, _) => new { user_chk = ByAccount(q) == null ? "0" : "1" };
			table["user_join"] = (q, _) =>
			{
				string nick = S(q, "nick_name").Trim();
				if (nick == string.Empty) throw new Fail("E_NO_NICKNAME");
				if (S(q, "devices_id") == string.Empty) throw new Fail("E_NO_USER_KEY");
				if (ByAccount(q) != null || users.Any(x => x.nick == nick)) throw new Fail("E_PLAY_USER");
				User u = new User { idx = Next(), user_key = Guid.NewGuid().ToString("N"), nick = nick, country = S(q, "country"), device = S(q, "devices_id"), fb = S(q, "facebook_oauth") };
				foreach (KeyValuePair<string, long> p in StartGoods) u.g[p.Key] = p.Value;
				u.g["coin_charge_time"] = Now();
				users.Add(u);
				string weapon = Give(u, 10, StartWeapon, 1)[0]["inven_idx"], armor = Give(u, 11, StartArmor, 1)[0]["inven_idx"], card = Give(u, 12, StartCard, 1)[0]["inven_idx"];
				u.inven.ForEach(i => i["flag"] = "1");
				foreach (string[] item in StartItems) Give(u, N(TypeOf(item[0])), item[0], N(item[2]))[0]["level"] = item[1];
				AddChar(u, StartCharacter, weapon, armor, true);
				u.chars[0]["card_idx"] = card;
				return new { data = u.idx };
			};
			table["user_login"] = (q, _) =>
			{
				User u = ByAccount(q);
				if (u == null) throw new Fail("E_NO_USER");
				bool firstToday = u.lastDay != Today();
				Login(u);
				long half = DateTime.UtcNow.Day <= 15 ? 1 : 2;
				return new Dictionary<string, object>
				{
					{ "user_info", new[] { Info(u) } },
					{ "reward_list", Enumerable.Range(1, 15).Select(d => R("yy", DateTime.UtcNow.Year, "mm", DateTime.UtcNow.Month, "part", half, "count", d, "inven_type", LoginReward[0], "amount", LoginReward[1], "prize", 0, "message", "attendance")) },
					{ "friend_day_prize", u.prized.Select(f => R("friend_idx", f)) },
					{ "user_char_list", u.chars }, { "user_inven_list", u.inven }, { "stage_list", u.stages }, { "user_end_quest", u.endQuests },
					{ "new_msg", u.msgs.Count.ToString() }, { "day_count", u.days.ToString() }, { "day_prize", firstToday ? "1" : "0" },
					{ "day_quest", u.dayQuests }, { "free_contents_time", FreeTimes(u) }, { "day_dungeon", new Row[0] },
					{ "char_booster_remain", R("user_idx", u.idx, "remain_time", Math.Max(0, u.booster - Now())) },
					{ "first_cash", u.firstCash.Select(p => R("product_code", p)) },
					{ "month_prize", firstToday && u.monthDays > 0 ? "1" : "0" }, { "month_remain_day", R("remain_day", u.monthDays > 0 ? u.monthDays.ToString() : "") },
					{ "user_pet_list", u.pets }
				};
			};
			table["user_out"] = (q, _) => { User u = Find(S(q, "user_idx")); if (u == null) throw new Fail("E_NO_USER"); u.session = string.Empty; return new { }; };
			table["user_devices_out"] = (q, u) =>
			{
				if (!string.IsNullOrEmpty(u.fb)) throw new Fail("E_FACEBOOK_AOUTH");
				u.otp = random.Next(10000000, 99999999).ToString();
				return new { tb_otp = u.otp };
			};
			table["user_devices_in"] = (q, _) =>
			{
				User u = users.FirstOrDefault(x => x.otp != null && x.otp == S(q, "tb_otp"));
				if (u == null) throw new Fail("E_OUTPUT_KEY");
				u.device = S(q, "devices_id");
				u.otp = null;
				u.session = string.Empty;
				return new { };
			};
			table["user_facebook_in"] = (q, u) =>
			{
				if (S(q, "facebook_oauth") == string.Empty || users.Any(x => x != u && x.fb == S(q, "facebook_oauth"))) throw new Fail("E_FACEBOOK_AOUTH");
				u.fb = S(q, "facebook_oauth");
				return new { };
			};

			// Goods, inventory and characters
			table["user_charge_coin"] = (q, u) => new Dictionary<string, object> { { "resources", Res(u) }, { "friend_request", u.asks.Count.ToString() }, { "new_msg", u.msgs.Count.ToString() }, { "free_contents_time", FreeTimes(u) }, { "boss_dungeon_time", new Row[0] }, { "JewelDiscount", "0" }, { "char_booster_remain", R("user_idx", u.idx, "remain_time", Math.Max(0, u.booster - Now())) } };
			table["user_inven_list"] = (q, u) => new { user_inven_list = u.inven };
			Func<JObject, User, object> equip = (q, u) =>
			{
				Row item = Item(u, S(q, "index"));
				Row c = q["char_id"] == null ? UseChar(u) : Char(u, S(q, "char_id"));
				string slot = new[] { "weapon_idx", "armor_idx", "card_idx" }[N(item["inven_type"]) - 10];
				Row old = u.inven.FirstOrDefault(x => x["inven_idx"] == c[slot]);
				if (old != null) old["flag"] = "0";
				bool on = q["flag"] == null || S(q, "flag") == "1";
				c[slot] = on ? item["inven_idx"] : "0";
				item["flag"] = on ? "1" : "0";
				return new { user_char_list = u.chars };
			};
			Func<JObject, User, object> sell = (q, u) =>
			{
				Row item = Item(u, S(q, "index"));
				if (item["flag"] == "1") throw new Fail("E_EQUIP_ITEM");
				u.g["money"] += Tables.Num(Tables.Row(TableOf(item["inven_type"]), "Id", item["item_id"], "Level", item["level"]), "Sell");
				u.inven.Remove(item);
				return new { resources = Res(u) };
			};
			Func<JObject, User, object> levelup = (q, u) => new { success = ItemLevelUp(u, S(q, "index"), false), resources = Res(u) };
			foreach (string kind in new[] { "weapon", "armor", "card" })
			{
				table[kind + "_equip"] = equip;
				table[kind + "_sell"] = sell;
				table[kind + "_levelup"] = levelup;
				table["free_" + kind + "_levelup"] = (q, u) => new { success = ItemLevelUp(u, S(q, "index"), true), resources = Res(u), free_contents_time = FreeTimes(u) };
			}
			table["user_inven_sell"] = (q, u) =>
			{
				Row item = Item(u, S(q, "index"));
				long amount = Math.Min(N(S(q, "amount")), N(item["amount"]));
				u.g["money"] += amount * Tables.Num(Tables.Row(TableOf(item["inven_type"]), "Id", item["item_id"]), "Sell");
				item["amount"] = (N(item["amount"]) - amount).ToString();
				if (item["amount"] == "0") u.inven.Remove(item);
				return new { resources = Res(u) };
			};
			table["user_inven_plus"] = (q, u) =>
			{
				Row a = Item(u, S(q, "index")), b = Item(u, S(q, "index2"));
				if (a == b || a["item_id"] != b["item_id"]) throw new Fail("E_NOT_ITEM");
				long moved = Math.Min(N(b["amount"]), N(a["max_amount"]) - N(a["amount"]));
				a["amount"] = (N(a["amount"]) + moved).ToString();
				b["amount"] = (N(b["amount"]) - moved).ToString();
				if (b["amount"] == "0") u.inven.Remove(b);
				return new { data = a["amount"] };
			};
			table["user_inven_merging"] = (q, u) =>
			{
				foreach (IGrouping<string, Row> same in u.inven.Where(x => x["inven_type"] == "13").GroupBy(x => x["item_id"]).ToList())
				{
					same.First()["amount"] = same.Sum(x => N(x["amount"])).ToString();
					foreach (Row extra in same.Skip(1)) u.inven.Remove(extra);
				}
				return new { user_inven_list = u.inven };
			};
			table["user_character_change"] = (q, u) =>
			{
				Row c = Char(u, S(q, "char_id"));
				u.chars.ForEach(x => x["use_chk"] = "0");
				c["use_chk"] = "1";
				return new { user_char_list = u.chars };
			};
			foreach (string kind in new[] { "Weapon", "Armor" })
			{
				table[kind.ToLower() + "_create"] = (q, u) =>
				{
					string id = S(q, "create_idx"), tableName = "Table_" + kind;
					Row made = Tables.Row(tableName, "Id", id, "Level", "1");
					if (made == null) throw new Fail("E_NOT_ITEM");
					List<Row> materials = Tables.Rows(tableName + "Material").Where(m => m.ContainsKey("WeaponKey") && m["WeaponKey"] == id).ToList();
					foreach (Row m in materials)
						if (Stuff(u, m["Material"]) < Tables.Num(m, "MaterialValue")) throw new Fail("E_STUFF_LACK");
					if (u.inven.Count >= u.g["max_inven"]) throw new Fail("E_MAX_INVEN");
					Spend(u, "money", Tables.Num(made, "MakeCoin"), "E_MONEY_LACK");
					foreach (Row m in materials) Take(u, m["Material"], Tables.Num(m, "MaterialValue"));
					return new { resources = Res(u), msg_list = new Row[0], user_inven_list = Give(u, kind == "Armor" ? 11 : 10, id, 1) };
				};
			}
			table["card_evol"] = (q, u) =>
			{
				// A card at its top level (Table_Card) with another card of its star, the material and the gold of Table_CardUpgrade; it
				// becomes the After card at level 1, as the merge panel shows it.
				Row card = Item(u, S(q, "index")), material = Item(u, S(q, "index2"));
				Row up = Tables.Row("Table_CardUpgrade", "Before", card["item_id"]);
				if (card == material || card["inven_type"] != "12" || material["inven_type"] != "12") throw new Fail("E_NO_CARD");
				if (up == null) throw new Fail("E_NO_EVOL");
				if (Tables.Row("Table_Card", "Id", card["item_id"], "Level", (N(card["level"]) + 1).ToString()) != null) throw new Fail("E_LEVEL_LACK");
				if (Tables.Row("Table_Card", "Id", card["item_id"])["GradeStar"] != Tables.Row("Table_Card", "Id", material["item_id"])["GradeStar"]) throw new Fail("E_CARD_LACK");
				if (material["flag"] == "1") throw new Fail("E_EQUIP_ITEM");
				if (Stuff(u, up["ReMaterial"]) < Tables.Num(up, "MaterialValue")) throw new Fail("E_MATERIAL_LACK");
				Spend(u, "money", Tables.Num(up, "ReMoney"), "E_MONEY_LACK");
				Take(u, up["ReMaterial"], Tables.Num(up, "MaterialValue"));
				u.inven.Remove(material);
				card["item_id"] = up["After"];
				card["level"] = "1";
				return new { resources = Res(u) };
			};

			// Market, boosters and gacha
			table["market_buy_money"] = (q, u) => { u.g["money"] += Tables.Num(Buy(u, S(q, "product_code")), "amount"); return new { resources = Res(u) }; };
			table["market_buy_coin"] = (q, u) => { u.g["plus_coin"] += Tables.Num(Buy(u, S(q, "product_code")), "amount"); return new { resources = Res(u) }; };
			table["market_buy_upstone"] = (q, u) => { u.g["up_stone"] += Tables.Num(Buy(u, S(q, "product_code")), "amount"); return new { resources = Res(u) }; };
			table["market_buy_service"] = (q, u) => { u.g["max_inven"] += Tables.Num(Buy(u, S(q, "product_code")), "amount"); return new { resources = Res(u) }; };
			table["market_buy_character"] = (q, u) =>
			{
				string code = S(q, "product_code");
				int n = code.StartsWith("character") ? (int)N(code.Substring(9)) : 0;
				if (n < 1 || n > 6) throw new Fail("E_NOT_PRODUCT");
				string char_id = MarketCharacters[(n - 1) % 3];
				if (u.chars.Any(c => c["char_id"] == char_id)) throw new Fail("E_HAVE_CHARACTER");
				if (u.inven.Count + 2 > u.g["max_inven"]) throw new Fail("E_MAX_INVEN");
				Buy(u, code);
				// The hero comes with its own weapon (4x0001 for hero 3x0001, as in EquipItemManager) and the starting armor, on.
				List<Row> items = Give(u, 10, "4" + char_id.Substring(1), 1).Concat(Give(u, 11, StartArmor, 1)).ToList();
				items.ForEach(i => i["flag"] = "1");
				AddChar(u, char_id, items[0]["inven_idx"], items[1]["inven_idx"], false);
				return new { resources = Res(u), user_inven_list = items, user_char_list = u.chars };
			};
			table["market_buy_pet"] = (q, u) =>
			{
				if (Tables.Row("Table_PetStat", "pet_code", S(q, "product_code")) == null) throw new Fail("E_NOT_PRODUCT");
				if (u.pets.Any(p => p["pet_id"] == S(q, "product_code"))) throw new Fail("E_HAVE_PET");
				Buy(u, S(q, "product_code"));
				AddPet(u, S(q, "product_code"));
				return new { resources = Res(u), user_pet_list = u.pets };
			};
			table["market_buy_character_booster"] = (q, u) =>
			{
				if (u.booster > Now()) throw new Fail("E_HAVE_BOOSTER");
				long seconds = Tables.Num(Buy(u, S(q, "product_code")), "amount") * 60;
				u.booster = Now() + seconds;
				return new { resources = Res(u), char_booster_remain = R("user_idx", u.idx, "remain_time", u.booster - Now()) };
			};
			table["market_buy_google"] = (q, u) => { u.g["cash"] += Tables.Num(StoreBuy(q, u, true), "amount"); return new { resources = Res(u) }; };
			table["market_buy_apple"] = (q, u) => { u.g["cash"] += Tables.Num(StoreBuy(q, u, false), "amount"); return new { resources = Res(u) }; };
			table["market_buy_month_google"] = (q, u) =>
			{
				if (u.monthDays > 0) throw new Fail("E_BUY_OVER");
				u.monthDays = (int)Tables.Num(StoreBuy(q, u, true), "amount");
				return new { resources = Res(u), month_remain_day = R("remain_day", u.monthDays), month_chk = "1" };
			};
			table["market_buy_booster"] = (q, u) =>
			{
				// A card set is paid once and answers each of its draws, one booster_log entry a card.
				string code = S(q, "product_code"), price = S(q, "re_buy") != "0" ? "price2" : "price1";
				long draws = CardSets.ContainsKey(code) ? Tables.Num(Tables.Row("Table_Gacha", "booster_code", code), price) / Tables.Num(Tables.Row("Table_Gacha", "booster_code", CardSets[code]), price) : 1;
				if (u.inven.Count + draws > u.g["max_inven"]) throw new Fail("E_MAX_INVEN");
				List<Row> log = new List<Row> { Gacha(u, code, false, price == "price2") };
				while (log.Count < draws) log.Add(Gacha(u, code, true, false));
				return new { booster_log = log, resources = Res(u) };
			};
			table["free_buy_booster"] = (q, u) => { Free(u, "1"); Row log = Gacha(u, "booster_01", true, false); return new { resources = Res(u), booster_log = log, free_contents_time = FreeTimes(u) }; };
			table["free_buy_coin"] = (q, u) => { Free(u, "3"); u.g["plus_coin"] += Tables.Num(Tables.Row("Table_Market", "product_code", "stage_coin_005"), "amount"); return new { resources = Res(u), free_contents_time = FreeTimes(u) }; };
			table["free_buy_upstone"] = (q, u) => { Free(u, "5"); u.g["up_stone"] += Tables.Num(Tables.Row("Table_Market", "product_code", "up_stone_005"), "amount"); return new { resources = Res(u), free_contents_time = FreeTimes(u) }; };
			table["free_main_reward"] = (q, u) => { Free(u, "6"); Give(u, FreeGift[0], "0", FreeGift[1]); return new { resources = Res(u), booster_log = R("reward_type", FreeGift[0], "item_id", 0, "amount", FreeGift[1]), free_contents_time = FreeTimes(u) }; };
			table["free_stage_resurrection"] = (q, u) => { Free(u, "2"); return new { free_contents_time = FreeTimes(u) }; };
			table["stage_resurrection"] = (q, u) => { if (u.game == null) throw new Fail("E_NOT_START"); return new { resources = Res(u) }; };
			table["infinity_stage_restart"] = table["stage_resurrection"];

			// Messages
			table["user_message_list"] = (q, u) => new { msg_list = u.msgs };
			table["user_msg_get"] = (q, u) =>
			{
				List<Row> items = new List<Row>();
				int taken = 0;
				foreach (string idx in Indexs(q))
				{
					Row m = u.msgs.FirstOrDefault(x => x["msg_idx"] == idx);
					if (m == null) throw new Fail("E_NOT_MSG");
					if (N(m["inven_type"]) >= 5 && N(m["inven_type"]) <= 8) continue;
					items.AddRange(Give(u, N(m["inven_type"]), m["prize"], N(m["amount"])));
					u.msgs.Remove(m);
					taken++;
				}
				// msg_count: the mails taken by this call, as the mailbox compares it with the mails it sent.
				return new { msg_count = taken.ToString(), resources = Res(u), user_inven_list = items };
			};
			table["user_msg_booster"] = (q, u) =>
			{
				Row m = u.msgs.FirstOrDefault(x => x["msg_idx"] == S(q, "index") && N(x["inven_type"]) >= 5 && N(x["inven_type"]) <= 8);
				if (m == null) throw new Fail("E_NOT_MSG");
				string code = new[] { "booster_01", "booster_02", "booster_03", "booster_04" }[N(m["inven_type"]) - 5];
				Row log = Gacha(u, code, true, false);
				u.msgs.Remove(m);
				return new { resources = Res(u), booster_log = log };
			};

			// Friends and rankings
			table["user_friend_list"] = (q, u) => FriendLists(u);
			table["user_friend_push"] = (q, u) => new { push_friend_list = users.Where(x => x != u && !u.friends.Contains(x.idx) && !x.asks.Contains(u.idx)).Take(10).Select(Friend) };
			table["user_friend_search"] = (q, u) => new { user_search_list = users.Where(x => x != u && (x.idx == S(q, "friend_idx") || x.nick == S(q, "friend_idx"))).Select(Friend) };
			table["user_friend_send"] = (q, u) =>
			{
				User f = Other(u, q);
				if (u.friends.Contains(f.idx) || f.asks.Contains(u.idx)) throw new Fail("E_FRIEND_HAVE");
				if (u.friends.Count >= MaxFriends) throw new Fail("E_USER_FRIEND_MAX");
				if (f.friends.Count >= MaxFriends) throw new Fail("E_ACCEPT_FRIEND_MAX");
				f.asks.Add(u.idx);
				return new { };
			};
			table["user_friend_accept"] = (q, u) =>
			{
				User f = Other(u, q);
				if (!u.asks.Contains(f.idx)) throw new Fail("E_NO_SEND_FRIEND");
				u.asks.Remove(f.idx);
				// flag: "0" friends now, "1" this player's list is full, "2" the other's (the texts UIFriendItemController shows for each).
				string flag = u.friends.Count >= MaxFriends ? "1" : f.friends.Count >= MaxFriends ? "2" : "0";
				if (flag == "0") { u.friends.Add(f.idx); f.friends.Add(u.idx); }
				return new { request_friend_list = u.asks.Select(a => FriendInfo(u, a)), friend_list = u.friends.Select(x => R("user_idx", u.idx, "friend_idx", x, "flag", 1, "send_date", Date(), "log_date", Date())), flag };
			};
			table["user_friend_del"] = (q, u) =>
			{
				User f = Other(u, q);
				if (!u.friends.Contains(f.idx) && !u.asks.Contains(f.idx)) throw new Fail("E_NO_FRIEND");
				u.friends.Remove(f.idx); f.friends.Remove(u.idx); u.asks.Remove(f.idx);
				u.g["del_friend"]++;
				return FriendLists(u);
			};
			table["user_friend_prize"] = (q, u) =>
			{
				User f = Other(u, q);
				if (!u.friends.Contains(f.idx)) throw new Fail("E_NO_FRIEND");
				if (u.prized.Contains(f.idx)) throw new Fail("E_DAY_FULL");
				u.prized.Add(f.idx);
				u.g["send_friend"]++;
				Msg(f, "MSG_FRIEND_COIN/" + u.nick, FriendGift[0], "0", FriendGift[1]);
				return new { friend_day_prize = u.prized.Select(x => R("friend_idx", x)) };
			};
			table["stage_friend_ranking"] = (q, u) =>
			{
				string stage = S(q, "stage_idx");
				Func<User, Row> entry = x => R("user_idx", x.idx, "nick_name", x.nick, "stage_idx", stage, "score", x.scores.ContainsKey(stage) ? x.scores[stage] : 0, "use_char", UseChar(x)["char_id"], "last_login_date", x.lastLogin, "country", x.country);
				return new { stage_ranking = users.Where(x => (x == u || u.friends.Contains(x.idx)) && x.scores.ContainsKey(stage)).OrderByDescending(x => x.scores[stage]).Select(entry), stage_score = entry(u) };
			};
			table["infinity_stage_ranking"] = (q, u) =>
			{
				string flag = S(q, "flag");
				List<User> ranked = users.Where(x => x.infinity.ContainsKey(flag)).OrderByDescending(x => N(x.infinity[flag]["score"])).ToList();
				return new
				{
					infinity_ranking = ranked.Select((x, i) => InfinityEntry(x, flag, i + 1)),
					my_infinity_ranking = u.infinity.ContainsKey(flag) ? InfinityEntry(u, flag, ranked.IndexOf(u) + 1) : R("ranking_type", flag, "ranking", 0, "user_idx", u.idx, "nick_name", u.nick, "score", 0, "wave", 0, "kill_count", 0, "use_char", UseChar(u)["char_id"], "country", u.country),
					my_infinity_score = u.infinity.ContainsKey(flag) ? u.infinity[flag] : R("score", 0, "wave", 0, "kill_count", 0)
				};
			};
			table["user_sns_reward"] = (q, u) =>
			{
				if (u.sns.Contains(S(q, "flag"))) throw new Fail("E_DAY_FULL");
				u.sns.Add(S(q, "flag"));
				Msg(u, "sns", SnsReward[0], "0", SnsReward[1]);
				return new { new_msg = u.msgs.Count.ToString() };
			};

			// Quests, daily quests, tutorial
			table["quest_prize"] = (q, u) =>
			{
				Row quest = Tables.Row("Table_Quest", "ID", S(q, "index"));
				if (quest == null) throw new Fail("E_NOT_QUEST");
				if (u.endQuests.Any(x => x["quest_id"] == S(q, "index"))) throw new Fail("E_END_QUEST");
				// The reward is a Table_Stuff row paid as the goods of its Type, its Value times the quest's amount (as the quest bar shows it).
				Row stuff = Tables.Row("Table_Stuff", "Id", quest.ContainsKey("Reward") ? quest["Reward"] : "0");
				if (stuff == null) throw new Fail("E_REWARD_TYPE");
				List<Row> items = Give(u, Tables.Num(stuff, "Type"), "0", Tables.Num(stuff, "Value") * Math.Max(1, Tables.Num(quest, "amount")));
				u.endQuests.Add(R("user_idx", u.idx, "quest_id", S(q, "index"), "log_date", Date()));
				// With every quest ended the list comes back empty, and the game starts the chain again.
				if (Tables.Rows("Table_Quest").All(x => u.endQuests.Any(e => e["quest_id"] == x["ID"]))) u.endQuests.Clear();
				return new { resources = Res(u), msg_list = new Row[0], user_inven_list = items, user_end_quest = u.endQuests };
			};
			table["user_day_quest_clear"] = (q, u) =>
			{
				// Any daily quest not cleared today; day_quest answers those cleared, and the third also pays the all-clear bonus.
				Row info = Tables.Row("Table_TodayQuest", "ID", S(q, "index"));
				if (info == null) throw new Fail("E_NOT_QUEST");
				if (u.dayQuests.Any(x => x["quest_id"] == S(q, "index"))) throw new Fail("E_END_QUEST");
				if (u.dayQuests.Count >= 3) throw new Fail("E_QUEST_CLEAR_OVER");
				u.dayQuests.Add(R("user_idx", u.idx, "day_id", Today(), "quest_id", S(q, "index"), "step", 1, "log_date", Date()));
				Give(u, Tables.Num(info, "RewardType"), "0", Tables.Num(info, "Amount"));
				long[] bonus = u.dayQuests.Count == 3 ? DayQuestBonus : new long[] { 0, 0 };
				Give(u, bonus[0], "0", bonus[1]);
				return new { day_quest = u.dayQuests, resources = Res(u), bonus_reward = R("reward_type", bonus[0], "amount", bonus[1]) };
			};
			table["user_tutorial"] = (q, u) => { u.g["tutorial"] = 1; return new { resources = Res(u) }; };

			// Stages, infinity, event dungeons
			string[] normal = { "Table_NormalStage" };
			table["stage_start"] = (q, u) => StageStart(u, S(q, "stage_idx"), normal, S(q, "use_chk") == "1", Indexs(q));
			table["stage_end"] = (q, u) => StageEnd(u, q, normal, false);
			table["infinity_stage_start"] = (q, u) => { Pay(u, "coin", InfinityMandu[S(q, "flag") == "1" ? 1 : 0], "E_COIN_LACK"); u.infinityFlag = S(q, "flag"); u.game = Next() + "_" + u.infinityFlag; return new { index = u.game, resources = Res(u) }; };
			table["infinity_stage_end"] = (q, u) =>
			{
				string flag = u.infinityFlag ?? "1";
				if (!u.infinity.ContainsKey(flag) || N(u.infinity[flag]["score"]) < N(S(q, "score")))
					u.infinity[flag] = R("score", S(q, "score"), "wave", S(q, "wave_count"), "kill_count", S(q, "kill"));
				return StageEnd(u, q, new[] { "Table_InfinityPool" }, true);
			};
			foreach (string kind in new[] { "day", "boss" })
			{
				table["stage_" + kind + "_start"] = (q, u) => StageStart(u, S(q, "stage_idx"), EventTables(kind), false);
				table["stage_" + kind + "_end"] = (q, u) =>
				{
					string stage = u.game == null ? string.Empty : u.game.Split('_')[1];
					Dictionary<string, object> end = (Dictionary<string, object>)StageEnd(u, q, EventTables(kind), false);
					// The day's count is of cleared runs (flag "1").
					long count = u.eventCount[stage] = (u.eventCount.ContainsKey(stage) ? u.eventCount[stage] : 0) + (S(q, "flag") == "1" ? 1 : 0);
					// Table_EventDungeonReward names a stage by its number in its chapter, as the result reads it.
					Row played = Tables.Row(EventTables(kind)[0], "ID", stage);
					Row prize = S(q, "flag") == "1" && played != null ? Tables.Row("Table_EventDungeonReward", "stage", played["Stage"], "game_count", count.ToString()) : null;
					if (prize != null) GiveOrMail(u, Tables.Num(prize, "inven_type"), prize["prize"], Tables.Num(prize, "amount"), (List<Row>)end["user_inven_list"], (List<Row>)end["msg_list"]);
					end["day_prize"] = R("cnt", count, "inven_type", prize == null ? "0" : prize["inven_type"], "amount", prize == null ? "0" : prize["amount"], "prize", prize == null ? "0" : prize["prize"]);
					end["game_count"] = count.ToString();
					end["resources"] = Res(u);
					return end;
				};
				// stage: the stage's number in its chapter (from 1), as the event panel indexes its buttons.
				table["stage_" + kind + "_count"] = (q, u) => new { day_stage_count = u.eventCount.Select(c => new { c, row = Tables.Row(EventTables(kind)[0], "ID", c.Key) }).Where(x => x.row != null).Select(x => R("user_idx", u.idx, "day_id", Today(), "stage", x.row["Stage"], "game_count", x.c.Value)) };
			}

			// Pets
			table["user_pet_change"] = (q, u) =>
			{
				Row pet = u.pets.FirstOrDefault(x => x["pet_id"] == S(q, "pet_id"));
				if (pet == null) throw new Fail("E_NOT_PET");
				bool use = pet["use_chk"] != "1";
				u.pets.ForEach(x => x["use_chk"] = "0");
				pet["use_chk"] = use ? "1" : "0";
				return new { user_pet_list = u.pets };
			};
			table["pet_levelup"] = (q, u) => new { success = LevelUp(u, Pet(u, S(q, "pet_id")), "Table_PetStat", "pet_code", S(q, "pet_id"), false), resources = Res(u), user_pet_list = u.pets };
			table["free_pet_levelup"] = (q, u) => new { success = LevelUp(u, Pet(u, S(q, "pet_id")), "Table_PetStat", "pet_code", S(q, "pet_id"), true), resources = Res(u), free_contents_time = FreeTimes(u), user_pet_list = u.pets };
		}

		static User ByAccount(JObject q)
		{
			string fb = S(q, "facebook_oauth"), device = S(q, "devices_id");
			return fb != string.Empty ? users.FirstOrDefault(x => x.fb == fb) : users.FirstOrDefault(x => device != string.Empty && x.device == device);
		}

		static Row Info(User u)
		{
			Row info = Res(u);
			foreach (string k in new[] { "clear_ticket", "db_time", "use_char" }) info.Remove(k);
			info["user_idx"] = u.idx;
			info["user_key"] = u.user_key;
			info["session_key"] = u.session;
			return info;
		}
	}
}
