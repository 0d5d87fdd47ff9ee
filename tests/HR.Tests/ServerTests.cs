/*
 * Sends messages the way game code does, by posting "SendPhpMessage" with a MessageData, and
 * checks that the reply reaches the method named in it. Failures still get an answer: a request
 * without login returns a nonzero Result with a reason, and an unreachable server returns a
 * nonzero Result with empty JsonData.
 */
using Xunit;

public class ServerTests
{
	private static ResultData Send(SERVERMESSAGE key)
	{
		Game.Receiver receiver = new Game.Receiver();
		NotificationCenter.DefaultCenter().PostNotification(receiver, "SendPhpMessage", new MessageData(key, "ReturnTest", "{}", false));
		Game.Settle();
		// Removing the receiver stops later "ReturnTest" posts from reaching it.
		NotificationCenter.DefaultCenter().RemoveObserver(receiver);
		return receiver.Got;
	}

	[Fact]
	public void MessageReachesTheServerAndItsReplyTheNamedFunction()
	{
		Game.Start();
		ResultData list = Send(SERVERMESSAGE.G_SERVER_LIST);
		Assert.Equal(0, list.Result);
		Assert.Contains("赤壁", list.JsonData);
		Assert.Contains("0 G_SERVER_LIST", Game.Server.Received);
		ResultData refused = Send(SERVERMESSAGE.G_MAIL_UPDATE_NUM);
		Assert.NotEqual(0, refused.Result);
		Assert.Equal("not logged in", refused.KeyMsg);
	}

	[Fact]
	public void UnreachableServerStillRepliesWithFailure()
	{
		Game.Start();
		HRServerManager.GetInstance().mServerUrl = "http://127.0.0.1:1/";
		ResultData reply = Send(SERVERMESSAGE.G_SERVER_LIST);
		// The URL is restored before the assertions, so a failed check does not leave the manager
		// on the bad address.
		HRServerManager.GetInstance().mServerUrl = Game.Server.Url;
		Assert.NotEqual(0, reply.Result);
		Assert.Equal(string.Empty, reply.JsonData);
	}

	[Fact]
	public void PushedNewMailReachesMailLogicAndMainUiBadge()
	{
		Game.Start();
		Game.Login("liubei");
		HRLogicMail.GetInstance().SetBoolNewMailFlag(false);
		HRLogicMail.GetInstance().MailSignType = -1;
		HRLogicMainUI.GetInstance().ShowPublicScene();
		Game.Frames(2);
		Assert.False(Game.Find("BtnMail/SpriteBadge").activeSelf);
		// The client only gets server-side mail through push polling, so the test waits until the
		// new-mail flag turns on.
		Assert.True(Game.Server.DeliverMail("liubei", "新邮件"));
		Game.Until(() => HRLogicMail.GetInstance().GetBoolNewMailFlag());
		Assert.Equal(0, HRLogicMail.GetInstance().MailSignType);
		Assert.True(Game.Find("BtnMail/SpriteBadge").activeSelf);
	}
}
