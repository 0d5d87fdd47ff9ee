using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the host does, against a fresh in-process server stand-in for each test.</summary>
public static class Game
{
	public static GameServer Server;

	/// <summary>Starts the game once; then, for each test, a fresh server, no open scenes, no saved prefs.</summary>
	public static void Start()
	{
		if (Server == null) { new GameObject("Main").AddComponent<HRGameStart>(); }
		else { Server.Stop(); }
		Server = new GameServer(Path.Combine(AppContext.BaseDirectory, "data.json"));
		Server.Start(0);
		Frames(1);
		HRServerManager.GetInstance().mServerUrl = Server.Url;
		foreach (GTScene scene in GTSceneManager.GetInstance().GetOpenScenes()) { GTSceneManager.GetInstance().DestoryScene(scene); }
		HRLogicRole.GetInstance().SetMainRoleData(new PublicClass.MainRoleData());
		PlayerPrefs.DeleteAll();
		Frames(1);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) { Engine.RunFrame(0.05f); }
	}

	/// <summary>Runs frames until the condition holds, failing after a few seconds.</summary>
	public static void Until(Func<bool> condition)
	{
		DateTime end = DateTime.Now.AddSeconds(5);
		while (!condition())
		{
			Assert.True(DateTime.Now < end, "timed out");
			Engine.RunFrame(0.05f);
			System.Threading.Thread.Sleep(2);
		}
	}

	/// <summary>Runs frames until no request is waiting for the server and its reply is handled.</summary>
	public static void Settle()
	{
		do { Until(() => !Engine.WaitingForNetwork); Frames(2); } while (Engine.WaitingForNetwork);
	}

	public static T Show<T>() where T : GTScene
	{
		return (T)GTSceneManager.GetInstance().ShowScene(typeof(T), PANELTYPE.PanelBox);
	}

	public static T Scene<T>() where T : GTScene { return (T)GTSceneManager.GetInstance().GetGTSceneByType(typeof(T)); }

	/// <summary>The last object, active ones first, under the open scenes whose path ends with the path.</summary>
	public static GameObject Find(string path)
	{
		var all = GTSceneManager.GetInstance().GetOpenScenes().SelectMany(s => s.GetComponentsInChildren<Transform>(true))
			.Where(t => FullPath(t).EndsWith("/" + path)).ToList();
		Transform found = all.LastOrDefault(t => t.gameObject.activeInHierarchy) ?? all.LastOrDefault();
		Assert.True(found != null, "no object " + path);
		return found.gameObject;
	}

	private static string FullPath(Transform t) { return t.parent == null ? t.name : FullPath(t.parent) + "/" + t.name; }

	public static void Click(string path)
	{
		Assert.True(UICamera.Click(Find(path)), "not clickable: " + path);
		Settle();
	}

	public static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }

	public static string[] Warnings()
	{
		return HRSceneManager.GetInstance().GetComponentsInChildren<UILabel>().Where(l => l.name == "WarmingText").Select(l => l.text).ToArray();
	}

	/// <summary>Observes the callback name "ReturnTest" and keeps what it got.</summary>
	public class Receiver
	{
		public ResultData Got;
		public int Count;
		public Receiver() { NotificationCenter.DefaultCenter().AddObserver(this, "ReturnTest"); }
		private void ReturnTest(Notification ev) { Got = (ResultData)ev.data; Count++; }
	}

	/// <summary>Logs a role in through the login logic.</summary>
	public static void Login(string account)
	{
		HRLogicLogin.GetInstance().SendAccountLogin(account, "123456", null);
		Settle();
	}
}
