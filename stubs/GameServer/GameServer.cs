// Stand-in of the game's server (a game's server is not rebuilt): answers the game's HTTP messages on
// 127.0.0.1 from in-memory state seeded by data.json, one handler per message key, and queues
// pushed messages per role. A console program and a library, so tests start it in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json.Linq;

public class GameServer
{
	private readonly HttpListener mListener = new HttpListener();
	private readonly Dictionary<string, Func<long, JObject, JObject>> mHandlers;
	private readonly Dictionary<long, JArray> mPushes = new Dictionary<long, JArray>();
	private readonly Dictionary<int, HashSet<long>> mViewers = new Dictionary<int, HashSet<long>>();
	private JObject mData;
	public int Port { get; private set; }
	/// <summary>Every message received, as "role key".</summary>
	public readonly List<string> Received = new List<string>();
	/// <summary>Every combat start, as "dungeon team role".</summary>
	public readonly List<string> CombatLog = new List<string>();

	public GameServer(string dataFile)
	{
		mData = JObject.Parse(File.ReadAllText(dataFile));
		mHandlers = new Dictionary<string, Func<long, JObject, JObject>>
		{
			{ "G_PUSH_POLL", (role, req) => Ok(null) },
			{ "G_ACCOUNT_LOGIN", Login },
			{ "G_SERVER_LIST", (role, req) => Ok(mData["Servers"]) },
			{ "G_Mail_INIT", MailInit },
			{ "G_MAIL_DELETE", (role, req) => WithMail(role, req, mail => { mail.Remove(); return Ok(null); }) },
			{ "G_MAIL_ISREAD", (role, req) => WithMail(role, req, mail => { mail["IsRead"] = 1; return Ok(null); }) },
			{ "G_Mail_EXTRACT_THE_ITEMS", MailExtract },
			{ "G_MAIL_UPDATE_NUM", MailUpdateNum },
			{ "G_TROOPS_INIT", (role, req) => { Viewers(Dup(req)).Add(role); return Ok(TroopsState(role, Dup(req))); } },
			{ "G_TROOPS_CREATE", TroopsCreate },
			{ "G_TROOPS_ADD", TroopsAdd },
			{ "G_TROOPS_KICKOUT", TroopsKickout },
			{ "G_TROOPS_DISMISS", TroopsDismiss },
			{ "G_TROOPS_GOAWAY", TroopsGoaway },
			{ "G_COMBAT_PEOPLE_BEGIN", CombatBegin },
		};
	}

	public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

	/// <summary>Listens on 127.0.0.1; port 0 takes a free one.</summary>
	public void Start(int port)
	{
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		Port = port;
		mListener.Prefixes.Add(Url);
		mListener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop() { mListener.Stop(); }

	private void Serve()
	{
		while (mListener.IsListening)
		{
			HttpListenerContext context;
			try { context = mListener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			System.Collections.Specialized.NameValueCollection form = HttpUtility.ParseQueryString(body);
			long role;
			long.TryParse(form["role"], out role);
			byte[] reply = Encoding.UTF8.GetBytes(Handle(form["key"] ?? string.Empty, form["json"], role).ToString());
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(reply, 0, reply.Length);
			context.Response.Close();
		}
	}

	/// <summary>Answers one message; the role's queued pushes ride along.</summary>
	public JObject Handle(string key, string json, long role)
	{
		lock (this)
		{
			Received.Add(role + " " + key);
			Func<long, JObject, JObject> handler;
			JObject reply;
			if (!mHandlers.TryGetValue(key, out handler)) { reply = Fail("unknown message " + key); }
			else if (key != "G_ACCOUNT_LOGIN" && key != "G_SERVER_LIST" && Account(role) == null) { reply = Fail("not logged in"); }
			else
			{
				try { reply = handler(role, string.IsNullOrEmpty(json) ? new JObject() : JObject.Parse(json)); }
				catch (Exception e) { reply = Fail(e.Message); }
			}
			JArray push;
			if (mPushes.TryGetValue(role, out push)) { reply["Push"] = push; mPushes.Remove(role); }
			return reply;
		}
	}

	/// <summary>Delivers a new system mail to a role by account and queues the new-mail push.</summary>
	public bool DeliverMail(string account, string text)
	{
		lock (this)
		{
			JObject acc = ((JArray)mData["Accounts"]).Children<JObject>().FirstOrDefault(a => (string)a["Account"] == account);
			if (acc == null) { return false; }
			long role = (long)acc["RoleId"];
			JArray mails = (JArray)mData["Mails"];
			int id = mails.Count == 0 ? 1 : mails.Max(m => (int)m["id"]) + 1;
			mails.Add(new JObject { { "id", id }, { "RoleID", role }, { "TypeID", 11 }, { "DataRt", 0 }, { "IsRead", 0 }, { "PropsStr", "" }, { "Sex", 0 },
				{ "Level", 1 }, { "DataDetail", text }, { "DataID", 0 }, { "CreateDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") } });
			Push(role, "G_MAIL_UPDATE", new JObject { { "id", id } });
			return true;
		}
	}

	private static JObject Ok(JToken data) { return new JObject { { "Result", 0 }, { "JsonData", data == null ? "" : data.ToString(Newtonsoft.Json.Formatting.None) }, { "KeyMsg", "" } }; }
	private static JObject Fail(string message) { return new JObject { { "Result", 1 }, { "JsonData", "" }, { "KeyMsg", message } }; }
	private static int Int(JObject req, string name) { int value; int.TryParse((string)req[name], out value); return value; }

	private void Push(long role, string key, JToken data)
	{
		if (!mPushes.ContainsKey(role)) { mPushes[role] = new JArray(); }
		mPushes[role].Add(new JObject { { "Key", key }, { "JsonData", data.ToString(Newtonsoft.Json.Formatting.None) } });
	}

	private JObject Account(long role)
	{
		return ((JArray)mData["Accounts"]).Children<JObject>().FirstOrDefault(a => (long)a["RoleId"] == role);
	}

	private JObject Login(long role, JObject req)
	{
		JObject acc = ((JArray)mData["Accounts"]).Children<JObject>()
			.FirstOrDefault(a => (string)a["Account"] == (string)req["a"] && (string)a["Password"] == (string)req["b"]);
		if (acc == null) { return Fail("wrong account or password"); }
		JObject reply = (JObject)acc.DeepClone();
		reply.Remove("Password");
		return Ok(reply);
	}

	// ---------------- mail ----------------
	private IEnumerable<JObject> Mails(long role) { return ((JArray)mData["Mails"]).Children<JObject>().Where(m => (long)m["RoleID"] == role); }

	/// <summary>a = category (0 all), b = offset; a page of ten rows keyed by index.</summary>
	private JObject MailInit(long role, JObject req)
	{
		int type = Int(req, "a");
		JObject rows = new JObject();
		int index = 0;
		foreach (JObject mail in Mails(role).Where(m => type == 0 || (int)m["TypeID"] == type).Skip(Int(req, "b")).Take(10))
		{
			rows[(index++).ToString()] = mail;
		}
		return Ok(rows);
	}

	private JObject WithMail(long role, JObject req, Func<JObject, JObject> action)
	{
		JObject mail = Mails(role).FirstOrDefault(m => (int)m["id"] == Int(req, "a"));
		return mail == null ? Fail("no such mail") : action(mail);
	}

	/// <summary>Attachments are taken once.</summary>
	private JObject MailExtract(long role, JObject req)
	{
		return WithMail(role, req, mail =>
		{
			string props = (string)mail["PropsStr"];
			if (string.IsNullOrEmpty(props)) { return Fail("no attachments"); }
			mail["PropsStr"] = "";
			mail["IsRead"] = 1;
			return Ok(new JObject { { "PropsStr", props } });
		});
	}

	private JObject MailUpdateNum(long role, JObject req)
	{
		Func<int, int> unread = type => Mails(role).Count(m => (int)m["TypeID"] == type && (int)m["IsRead"] == 0);
		return Ok(new JObject { { "a", unread(11) }, { "b", unread(12) }, { "c", unread(13) } });
	}

	// ---------------- guild dungeon teams ----------------
	private static int Dup(JObject req) { return Int(req, "a"); }
	private HashSet<long> Viewers(int dup)
	{
		if (!mViewers.ContainsKey(dup)) { mViewers[dup] = new HashSet<long>(); }
		return mViewers[dup];
	}
	private IEnumerable<JObject> Teams(int dup) { return ((JArray)mData["Teams"]).Children<JObject>().Where(t => (int)t["DupId"] == dup); }
	private static List<long> Members(JObject team) { return team["Members"].Select(m => (long)m).ToList(); }
	private JObject TeamOf(long role, int dup) { return Teams(dup).FirstOrDefault(t => Members(t).Contains(role)); }
	private JObject Duplicate(int dup) { return ((JArray)mData["Duplicates"]).Children<JObject>().FirstOrDefault(d => (int)d["Id"] == dup); }

	/// <summary>What a role sees of a dungeon: its counts, its guild's teams, its own team's members
	/// (RoleCreatID: the team's creator, its leader).</summary>
	private JObject TroopsState(long role, int dup)
	{
		JObject acc = Account(role);
		string dupName = (string)Duplicate(dup)?["Name"] ?? "";
		JArray teams = new JArray();
		foreach (JObject team in Teams(dup).Where(t => (int)t["ArmyCorpId"] == (int)acc["ArmyCorpId"]))
		{
			JObject leader = Account(Members(team)[0]);
			teams.Add(new JObject { { "Rankid", team["Rankid"] }, { "RankName", leader["RoleName"] }, { "RankDuplicaName", dupName },
				{ "RankNum", Members(team).Count }, { "Sex", leader["Sex"] }, { "CombatNum", leader["CombatNum"] } });
		}
		JObject own = TeamOf(role, dup);
		JArray members = new JArray();
		if (own != null)
		{
			List<long> ids = Members(own);
			for (int i = 0; i < ids.Count; i++)
			{
				JObject m = Account(ids[i]);
				members.Add(new JObject { { "Rankid", own["Rankid"] }, { "RankName", m["RoleName"] }, { "RankDuplicaName", dupName }, { "RankNum", ids.Count },
					{ "Isleader", i == 0 ? 1 : 0 }, { "RoleCreatID", ids[0] }, { "RoleID", ids[i] }, { "RoleLevel", m["Level"] }, { "Sex", m["Sex"] }, { "CombatNum", m["CombatNum"] } });
			}
		}
		return new JObject { { "HelpNum", acc["HelpNum"] }, { "DuplicateNum", acc["DuplicateNum"] }, { "RankId", own == null ? 0 : (int)own["Rankid"] },
			{ "Teams", teams }, { "Members", members } };
	}

	/// <summary>Tells the others: those in the changed team get teamKey, the dungeon's other viewers a list refresh.</summary>
	private void NotifyOthers(long actor, int dup, List<long> team, string teamKey)
	{
		foreach (long role in Viewers(dup).Union(team).Where(r => r != actor).ToList())
		{
			Push(role, team.Contains(role) ? teamKey : "G_TROOPS_CREATE_UPDATE", TroopsState(role, dup));
		}
	}

	private JObject TroopsCreate(long role, JObject req)
	{
		JObject acc = Account(role);
		int dup = Dup(req);
		if (Duplicate(dup) == null || TeamOf(role, dup) != null) { return Fail("cannot create a team"); }
		if ((int)acc["HelpNum"] == 0 || (int)acc["DuplicateNum"] == 0) { return Fail("no attempts left"); }
		JArray teams = (JArray)mData["Teams"];
		int id = teams.Count == 0 ? 1 : teams.Max(t => (int)t["Rankid"]) + 1;
		teams.Add(new JObject { { "Rankid", id }, { "DupId", dup }, { "ArmyCorpId", acc["ArmyCorpId"] }, { "Members", new JArray(role) } });
		Viewers(dup).Add(role);
		NotifyOthers(role, dup, new List<long> { role }, "G_TROOPS_CREATE_UPDATE");
		return Ok(TroopsState(role, dup));
	}

	private JObject TroopsAdd(long role, JObject req)
	{
		int dup = Dup(req);
		JObject team = Teams(dup).FirstOrDefault(t => (int)t["Rankid"] == Int(req, "c"));
		if (team == null || TeamOf(role, dup) != null) { return Fail("cannot join the team"); }
		if (Members(team).Count >= (int)Duplicate(dup)["AllRankNum"]) { return Fail("team is full"); }
		((JArray)team["Members"]).Add(role);
		Viewers(dup).Add(role);
		NotifyOthers(role, dup, Members(team), "G_TROOPS_ADD_UPDATE");
		return Ok(TroopsState(role, dup));
	}

	private JObject TroopsKickout(long role, JObject req)
	{
		int dup = Dup(req);
		long target = Int(req, "d");
		JObject team = TeamOf(role, dup);
		if (team == null || (int)team["Rankid"] != Int(req, "c") || Members(team)[0] != role || target == role || !Members(team).Contains(target))
		{
			return Fail("cannot kick");
		}
		team["Members"].First(m => (long)m == target).Remove();
		Push(target, "G_TROOPS_KICK_UPDATE", TroopsState(target, dup));
		NotifyOthers(role, dup, Members(team), "G_TROOPS_OUT_UPDATE");
		return Ok(TroopsState(role, dup));
	}

	private JObject TroopsDismiss(long role, JObject req)
	{
		int dup = Dup(req);
		JObject team = TeamOf(role, dup);
		if (team == null || (int)team["Rankid"] != Int(req, "c") || Members(team)[0] != role) { return Fail("only the leader disbands"); }
		List<long> members = Members(team);
		team.Remove();
		NotifyOthers(role, dup, members, "G_TROOPS_DIS_UPDATE");
		return Ok(TroopsState(role, dup));
	}

	private JObject TroopsGoaway(long role, JObject req)
	{
		int dup = Dup(req);
		JObject team = TeamOf(role, dup);
		if (team == null || (int)team["Rankid"] != Int(req, "c") || Members(team)[0] == role) { return Fail("cannot leave"); }
		team["Members"].First(m => (long)m == role).Remove();
		NotifyOthers(role, dup, Members(team), "G_TROOPS_OUT_UPDATE");
		return Ok(TroopsState(role, dup));
	}

	/// <summary>a = dungeon, b = team; only the team's leader starts it.</summary>
	private JObject CombatBegin(long role, JObject req)
	{
		JObject team = TeamOf(role, Dup(req));
		if (team == null || (int)team["Rankid"] != Int(req, "b") || Members(team)[0] != role) { return Fail("only the leader starts"); }
		CombatLog.Add(Dup(req) + " " + Int(req, "b") + " " + role);
		Console.WriteLine("combat started: dungeon " + Dup(req) + ", team " + Int(req, "b") + ", role " + role);
		return Ok(null);
	}
}
