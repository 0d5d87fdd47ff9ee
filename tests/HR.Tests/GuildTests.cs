/*
 * Drives the guild team screen through its UI: listing a dungeon's teams, creating, joining,
 * kicking, leaving, dismissing and starting combat. Other players act by calling
 * Game.Server.Handle directly with their role id. The logged-in client learns of their actions
 * only through pushes, which is why several checks wait with Game.Until rather than Settle. Team
 * membership and the current team id are read from HRLogicGiftPack.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GuildTests
{
	/// <summary>Closes the open screens, logs in and opens the team screen of a dungeon, as the hint panel
	/// does for dungeon 0.</summary>
	private static void OpenTeams(string account, int dungeon)
	{
		// Closing every open scene first lets a test call this twice and still find only the new
		// screen's objects with Game.Find.
		foreach (GTScene scene in GTSceneManager.GetInstance().GetOpenScenes()) { GTSceneManager.GetInstance().DestoryScene(scene); }
		Game.Frames(1);
		Game.Login(account);
		// Dungeon 0 is reached by clicking the hint panel's task button. Other dungeons open the
		// team screen directly and set mDulipID before any frame runs, so loading uses that id.
		if (dungeon == 0)
		{
			Game.Show<HRScenesArmyTips>();
			Game.Frames(2);
			Game.Click("BtnGetTask");
		}
		else
		{
			Game.Show<HRSceneTroops>().mDulipID = dungeon;
		}
		Game.Settle();
		Assert.True(Game.Scene<HRSceneTroops>().GetLoadOverFlag());
	}

	/// <summary>Another player's message, sent straight to the server stand-in.</summary>
	private static void Other(long role, string key, int dungeon, int team)
	{
		// The body puts the dungeon in "a" and the team in "c". Result must be 0, so a refused
		// setup step fails here and not in some later check.
		Assert.Equal(0, (int)Game.Server.Handle(key, "{\"a\":\"" + dungeon + "\",\"c\":\"" + team + "\"}", role)["Result"]);
	}

	private static int Members() { return HRLogicGiftPack.GetInstance().GetRankList().Count; }
	private static int Team() { return HRLogicGiftPack.GetInstance().GetTrooRank(); }

	[Fact]
	public void EmptyListThenCreateShowsOwnTeamAndRewards()
	{
		Game.Start();
		OpenTeams("liubei", 0);
		Assert.True(Game.Find("PanelBack/LabelTips").GetComponent<UILabel>().enabled);
		Game.Click("BtnEnter");
		Assert.False(Game.Find("PanelShow").activeSelf);
		Assert.Equal("刘备", Game.Text("AchorTopRole/LabelRoleName"));
		Assert.Equal("解散队伍", Game.Text("BtnDismiss/Label"));
		Assert.Equal("开始战斗", Game.Text("PanelMove/Items/0/BtnBegin/Label"));
		Game.Click("BtnLook");
		Assert.Equal(new[] { "神秘宝箱", "青铜剑", "赵云" }, Game.Find("PanelArmyGift/Items").GetComponentsInChildren<UILabel>().Where(l => l.name == "LabelName").Select(l => l.text));
		Assert.Equal("4101", Game.Find("PanelArmyGift/Items/2/SpriteIcon").GetComponent<UISprite>().spriteName);
		Game.Click("BtnInvite");
		Assert.NotNull(Game.Scene<HRSceneInvitedPlayers>());
	}

	[Fact]
	public void JoinRefusedWhenFullThenJoinAsMember()
	{
		Game.Start();
		// Role 1002 creates a team and 1003 joins it, so the team is at 2 of 2 before the client
		// logs in.
		Other(1002, "G_TROOPS_CREATE", 0, 0);
		Other(1003, "G_TROOPS_ADD", 0, 2);
		OpenTeams("liubei", 0);
		Assert.Equal("人数：2/2", Game.Text("PanelShow/Items/0/LabelPeoPle"));
		Assert.Equal("关羽的队伍", Game.Text("PanelShow/Items/0/LabelPeoPleName"));
		Game.Click("PanelShow/Items/0/BtnAdd");
		Assert.Contains("队伍已满，无法加入", Game.Warnings());
		// The client refuses the join on its own: no join request from role 1001 reaches the
		// server.
		Assert.DoesNotContain("1001 G_TROOPS_ADD", Game.Server.Received);

		// In dungeon 1 the first listed team has room. This half checks the member's view: the
		// leave label, the waiting text, and refusal of actions only the leader may take.
		OpenTeams("liubei", 1);
		Game.Click("PanelShow/Items/0/BtnAdd");
		Assert.Equal(1, Team());
		Assert.Equal("张飞", Game.Text("AchorTopRole/LabelRoleName"));
		Assert.Equal("离开队伍", Game.Text("BtnDismiss/Label"));
		Assert.Equal("等待队长开始", Game.Text("PanelMove/Items/1/BtnBegin/Label"));
		Game.Click("BtnInvite");
		Game.Click("BtnOut");
		Assert.Contains("只有队长可以邀请玩家", Game.Warnings());
		Assert.Contains("只有队长可以调整队员次序", Game.Warnings());
		// For a member, BtnOut must not open the reorder screen.
		Assert.Null(Game.Scene<HRSceneSequencePlayers>());
	}

	[Fact]
	public void LeaderKicksAndMembersLeaveWithPushesToTheOthers()
	{
		Game.Start();
		OpenTeams("liubei", 0);
		Game.Click("BtnEnter");
		int team = Team();
		Other(1002, "G_TROOPS_ADD", 0, team);
		// The client sees 1002 join only through a push, so frames run until the member count
		// changes.
		Game.Until(() => Members() == 2);
		Assert.True(Game.Find("PanelMove/Items/1/BtnShot").activeInHierarchy);
		Game.Click("PanelMove/Items/1/BtnShot");
		Assert.Equal(1, Members());
		// Polling G_PUSH_POLL as role 1002 shows that the kick was pushed to the player who was
		// kicked.
		Assert.Contains("G_TROOPS_KICK_UPDATE", Game.Server.Handle("G_PUSH_POLL", "{}", 1002).ToString());
		Other(1002, "G_TROOPS_ADD", 0, team);
		Game.Until(() => Members() == 2);
		Other(1002, "G_TROOPS_GOAWAY", 0, team);
		Game.Until(() => Members() == 1);

		OpenTeams("liubei", 1);
		Game.Click("PanelShow/Items/0/BtnAdd");
		Game.Click("BtnDismiss");
		Assert.Equal(0, Team());
		Assert.True(Game.Find("PanelShow").activeSelf);
		// Leaving as a member pushes an update to role 1004.
		Assert.Contains("G_TROOPS_OUT_UPDATE", Game.Server.Handle("G_PUSH_POLL", "{}", 1004).ToString());
		Game.Click("PanelShow/Items/0/BtnAdd");
		// When the team is dismissed from the other side, the client goes back to having no team
		// and sees the team list again.
		Other(1004, "G_TROOPS_DISMISS", 1, 1);
		Game.Until(() => Team() == 0 && Game.Find("PanelShow").activeSelf);
	}

	[Fact]
	public void LeaderStartsCombatByHandAndAutoStartWhenFull()
	{
		Game.Start();
		OpenTeams("liubei", 0);
		Game.Click("BtnEnter");
		Game.Click("BtnCharts");
		// An enabled check sprite means auto start is on. No combat is logged until a second
		// member fills the team.
		Assert.True(Game.Find("SpriteCheck").GetComponent<UISprite>().enabled);
		Assert.Empty(Game.Server.CombatLog);
		Other(1002, "G_TROOPS_ADD", 0, Team());
		Game.Until(() => Game.Server.CombatLog.Count > 0);
		Game.Click("BtnCharts");
		int started = Game.Server.CombatLog.Count;
		Game.Click("PanelMove/Items/0/BtnBegin");
		Assert.Equal(started + 1, Game.Server.CombatLog.Count);
		// A log entry holds the dungeon, the team id and the starting role, here 1001.
		Assert.Equal("0 " + Team() + " 1001", Game.Server.CombatLog.Last());
	}

	[Fact]
	public void NoHelpOrNoAttemptLeftRefusesCreateAndJoin()
	{
		Game.Start();
		// The two accounts hit different limits. The first refuses both create and join with the
		// assist warnings; the second refuses create with the attempt warning. Neither sends a
		// create or join request.
		OpenTeams("diaochan", 1);
		Game.Click("BtnEnter");
		Game.Click("PanelShow/Items/0/BtnAdd");
		Assert.Contains("协助次数已用完，无法创建队伍", Game.Warnings());
		Assert.Contains("协助次数已用完，无法加入队伍", Game.Warnings());
		OpenTeams("zhangfei", 0);
		Game.Click("BtnEnter");
		Assert.Contains("副本次数已用完", Game.Warnings());
		Assert.DoesNotContain(Game.Server.Received, r => r.EndsWith("G_TROOPS_CREATE") || r.EndsWith("G_TROOPS_ADD"));
	}

	[Fact]
	public void CloseReturnsToTheGuildMainScreen()
	{
		Game.Start();
		OpenTeams("liubei", 0);
		// Closing the team screen opens the guild main screen in its place. Three frames let its
		// title label load.
		Game.Click("PanelBack/BtnClose");
		Assert.NotNull(Game.Scene<HRSceneArmyCorpMainScene>());
		Assert.Null(Game.Scene<HRSceneTroops>());
		Game.Frames(3);
		Assert.Equal("军团", Game.Text("PanelMainUI/TopTitle"));
	}
}
