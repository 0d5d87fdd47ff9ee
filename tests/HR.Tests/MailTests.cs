/*
 * Checks the mail logic against server replies: page fetches, the three-category chain, reading,
 * taking attachments, deleting, unread counts and the friend-mail list. Each request names a
 * callback. Game.Receiver observes only "ReturnTest" and keeps the last ResultData, so a request
 * sent with "ReturnOther" updates the logic without touching the receiver.
 */
using System.Collections.Generic;
using System.Linq;
using PublicClass;
using Xunit;

public class MailTests
{
	private static Game.Receiver LoginAndListen()
	{
		Game.Start();
		Game.Login("liubei");
		return new Game.Receiver();
	}

	/// <summary>
	/// Counts every mail page request the server received, whoever sent it.
	/// </summary>
	private static int MailRequests() { return Game.Server.Received.Count(r => r.EndsWith("G_Mail_INIT")); }

	[Fact]
	public void PageOfMailDropsTypeZeroAndSplitsDetails()
	{
		Game.Receiver receiver = LoginAndListen();
		HRLogicMail.GetInstance().SendGetMailInitData("ReturnTest", 0, 0);
		Game.Settle();
		Assert.Equal(0, receiver.Got.Result);
		List<LogicMailData> list = HRLogicMail.GetInstance().GetListMailData();
		// The page keeps mails 1, 2, 4, 5 and 6 and skips 3, and the added amount matches the five
		// kept.
		Assert.Equal(new[] { 1, 2, 4, 5, 6 }, list.Select(m => m.MailId));
		Assert.Equal(5, HRLogicMail.GetInstance().GetAddMailAmount());
		// Details are split into a list. Mail 6 has none, which gives an empty list.
		Assert.Equal(new[] { "欢迎主公", "体力药水", "5" }, list[0].ListContentParam);
		Assert.Equal(4, list[2].ListContentParam.Count);
		Assert.Empty(list[4].ListContentParam);
		Assert.Equal("24001_5", list[0].IcoList);
		Assert.Equal(1002, list[2].PlayerOrCombatOrUnionId);
		Assert.EndsWith("小时前", list[3].Date);
		Assert.Equal(0, HRLogicMail.GetInstance().MailSignType);
	}

	[Fact]
	public void ChainFetchesThreeCategoriesAndStopsAtFirstFailure()
	{
		Game.Receiver receiver = LoginAndListen();
		HRLogicMail.GetInstance().SendGetMailData("ReturnTest");
		Game.Settle();
		Assert.Equal(0, receiver.Got.Result);
		Assert.Equal("G_Mail_INIT", receiver.Got.KeyMsg);
		// One call sends three page requests in turn and answers the callback once, with the last
		// reply.
		Assert.Equal(3, MailRequests());
		Assert.Equal(new[] { 1, 2 }, HRLogicMail.GetInstance().GetListMailData().Select(m => m.MailId));

		// With an empty role the first request fails and the chain stops, so only one more request
		// is made, four in all.
		HRLogicRole.GetInstance().SetMainRoleData(new MainRoleData());
		HRLogicMail.GetInstance().SendGetMailData("ReturnTest");
		Game.Settle();
		Assert.NotEqual(0, receiver.Got.Result);
		Assert.Equal("G_Mail_INIT", receiver.Got.KeyMsg);
		Assert.Equal(4, MailRequests());
	}

	[Fact]
	public void ReadTakeAttachmentsOnceAndDelete()
	{
		Game.Receiver receiver = LoginAndListen();
		// This fetch loads the mail without answering the receiver, so the count taken next starts
		// from a known value.
		HRLogicMail.GetInstance().SendGetMailInitData("ReturnOther", 11, 0);
		Game.Settle();
		int count = receiver.Count;
		HRLogicMail.GetInstance().SendMailAnnotation("ReturnTest", 1);
		Game.Settle();
		Assert.Equal(count + 1, receiver.Count);
		Assert.Equal(0, receiver.Got.Result);
		HRLogicMail.GetInstance().SendMailReceive("ReturnTest", 1);
		Game.Settle();
		Assert.Equal(0, receiver.Got.Result);
		Assert.Contains("24001_5", receiver.Got.JsonData);
		// A second take of the same attachments is refused.
		HRLogicMail.GetInstance().SendMailReceive("ReturnTest", 1);
		Game.Settle();
		Assert.NotEqual(0, receiver.Got.Result);
		HRLogicMail.GetInstance().SendMailDelete("ReturnTest", 2);
		Game.Settle();
		Assert.Equal(0, receiver.Got.Result);
		HRLogicMail.GetInstance().SendGetMailInitData("ReturnTest", 11, 0);
		Game.Settle();
		LogicMailData mail = HRLogicMail.GetInstance().GetListMailData().Single();
		Assert.Equal(1, mail.IsRead);
		Assert.Equal("", mail.IcoList);
		// After the read and the take, a refetch shows mail 1 read with no attachment icons and
		// mail 2 gone, and MailSignType is -1.
		Assert.Equal(-1, HRLogicMail.GetInstance().MailSignType);
	}

	[Fact]
	public void UnreadCountsPerCategory()
	{
		LoginAndListen();
		HRLogicMailFriend.GetInstance().SendMailUpdateNum(null);
		Game.Settle();
		Assert.Equal(new[] { 1, 1, 1 }, HRLogicMailFriend.GetInstance().GetMailUpdateNumsList());
	}

	[Fact]
	public void FriendMailPagesOnSameMenuTypeClearsOnAnotherAndFilters()
	{
		Game.Receiver receiver = LoginAndListen();
		HRLogicMailFriend friend = HRLogicMailFriend.GetInstance();
		// mListMailData is private, so the test reads it through reflection.
		List<LogicMailData> list() => (List<LogicMailData>)typeof(HRLogicMailFriend)
			.GetField("mListMailData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(friend);
		HRLogicMail.GetInstance().SendGetMailInitData("ReturnOther", 11, 0);
		Game.Settle();
		friend.MailMenuType = 0;
		friend.SendGetMailInitData("ReturnTest", 5, 0);
		Game.Settle();
		// Passing the previous added amount as the offset asks for the next page. That page adds
		// nothing, so the single mail from the first page stays.
		friend.SendGetMailInitData("ReturnTest", 5, friend.GetAddMailAmount());
		Game.Settle();
		Assert.Equal(0, receiver.Got.Result);
		Assert.Equal(0, friend.GetAddMailAmount());
		Assert.Equal(new long[] { 1001 }, list().Select(m => m.MyRoleId));
		// Friend fetches leave HRLogicMail's own list untouched.
		Assert.Equal(new[] { 1, 2 }, HRLogicMail.GetInstance().GetListMailData().Select(m => m.MailId));
		// A different type with offset 0 replaces the list, which now holds only mail 4.
		friend.SendGetMailInitData("ReturnTest", 6, 0);
		Game.Settle();
		Assert.Equal(4, list().Single().MailId);
		// With MailMenuType 13, the same kind of request adds nothing and leaves the list empty.
		friend.MailMenuType = 13;
		friend.SendGetMailInitData("ReturnTest", 7, 0);
		Game.Settle();
		Assert.Equal(0, friend.GetAddMailAmount());
		Assert.Empty(list());
	}
}
