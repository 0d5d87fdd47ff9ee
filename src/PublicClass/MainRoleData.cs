/*
 * RoleId 0 means not logged in; HRServerManager skips polling then.
 */
namespace PublicClass {
	/// <summary>
	/// 登录角色的数据
	/// </summary>
	public class MainRoleData {
		public long RoleId;
		public string RoleName;
		public int Level;
		public int Sex;
	}
}
