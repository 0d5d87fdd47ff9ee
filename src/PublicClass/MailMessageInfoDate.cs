/*
 * Header fields of an opened mail: type, attachments, sender and content.
 */
namespace PublicClass {
	/// <summary>
	/// 打开的邮件的头信息
	/// </summary>
	public class MailMessageInfoDate {
		public int MailTypeId;
		public string IcoList;
		public string Sender;
		public int Type;
		public string Conten;
		public long Id;
	}
}
