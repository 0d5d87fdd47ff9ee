/*
 * One mail list entry; ListContentParam starts as a new empty list for each instance, so it is not
 * null unless replaced.
 */
using System.Collections.Generic;
namespace PublicClass {
	/// <summary>
	/// 邮件列表中的一封邮件
	/// </summary>
	public class LogicMailData {
		public string Date;								// 距今的时间
		public int MailMenuType;						// 菜单类型大类
		public int MailId;
		public int MailTypeId;							// 邮件内容类型0默认，1邮件攻击，2公会申请，3邀请
		public int IsRead;
		public string IcoList;							// 附带的物品
		public int Sex;
		public int Lv;
		public string Title;
		public List<string> ListContentParam = new List<string>();
		public long PlayerOrCombatOrUnionId;
		public long MyRoleId;
	}
}
