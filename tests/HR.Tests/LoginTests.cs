/*
 * Logs in through the account screen by typing into its inputs and clicking BtnLogin. Then it
 * checks the waiting overlay, the saved account and the data loaded after login. A good login
 * fills role, guild and server list data. An empty password is refused before any request is sent,
 * while a wrong one is sent and refused by the server.
 */
using UnityEngine;
using Xunit;

public class LoginTests
{
	private static void TypeAndLogin(string account, string password)
	{
		Game.Show<HRSceneLoginSetAccount>();
		Game.Frames(2);
		Game.Find("InputAccount").GetComponent<UIInput>().value = account;
		Game.Find("InputPassword").GetComponent<UIInput>().value = password;
		// The click is made without Settle, so the caller can see the waiting overlay before the
		// reply arrives.
		Assert.True(UICamera.Click(Game.Find("BtnLogin")));
	}

	private static bool Waiting()
	{
		// Without the include-inactive flag, GetComponentsInChildren returns only active objects.
		// A hidden overlay and a removed one therefore both count as not waiting.
		return System.Array.Exists(HRSceneManager.GetInstance().GetComponentsInChildren<Transform>(), t => t.name == "PanelWaiting");
	}

	[Fact]
	public void PlayerLogsInAndTheLoginMainScreenOpens()
	{
		Game.Start();
		TypeAndLogin("liubei", "123456");
		Assert.True(Waiting());
		Game.Settle();
		Assert.False(Waiting());
		Assert.NotNull(Game.Scene<HRSceneLoginMain>());
		Assert.True(HRLogicLogin.GetInstance().GetAccountLoginSuccessFlag());
		Assert.Equal("liubei", PlayerPrefs.GetString("Account"));
		Assert.Equal(1001, HRLogicRole.GetInstance().GetMainRoleData().RoleId);
		Assert.Equal(1, HRLogicArmyCorp.GetInstance().GetSelfArmyCorpData().Id);
		Assert.Equal(2, HRLogicLogin.GetInstance().GetServerListAllData().Count);

		GTSceneManager.GetInstance().DestoryScene(Game.Scene<HRSceneLoginSetAccount>());
		Game.Frames(1);
		// Reopening the screen shows that the account saved in PlayerPrefs is filled back into the
		// input.
		Game.Show<HRSceneLoginSetAccount>();
		Game.Frames(2);
		Assert.Equal("liubei", Game.Find("InputAccount").GetComponent<UIInput>().value);
		Game.Click("BtnClear");
		Assert.Equal("", Game.Find("InputAccount").GetComponent<UIInput>().value);
		Game.Click("BtnRegester");
		Assert.NotNull(Game.Scene<HRSceneLoginRegesterAccount>());
		Game.Click("BtnModifyPassword");
		Assert.NotNull(Game.Scene<HRSceneLoginModifyPassword>());
		Game.Click("BtnClose");
		Assert.Null(Game.Scene<HRSceneLoginSetAccount>());
	}

	[Fact]
	public void EmptyPasswordWarnsAndSendsNothing()
	{
		Game.Start();
		TypeAndLogin("liubei", "");
		Game.Settle();
		Assert.Contains("账号和密码不能为空", Game.Warnings());
		Assert.DoesNotContain(Game.Server.Received, r => r.EndsWith("G_ACCOUNT_LOGIN"));
		Assert.False(Waiting());
	}

	[Fact]
	public void WrongPasswordHidesTheOverlayAndStays()
	{
		Game.Start();
		TypeAndLogin("liubei", "wrong");
		Assert.True(Waiting());
		Game.Settle();
		// The entry shows that the request reached the server as role 0, since nobody was logged
		// in yet.
		Assert.Contains("0 G_ACCOUNT_LOGIN", Game.Server.Received);
		Assert.False(Waiting());
		Assert.NotNull(Game.Scene<HRSceneLoginSetAccount>());
		Assert.Null(Game.Scene<HRSceneLoginMain>());
		Assert.Equal(0, HRLogicRole.GetInstance().GetMainRoleData().RoleId);
	}
}
