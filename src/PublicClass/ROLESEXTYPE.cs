namespace PublicClass {
	/// <summary>
	/// 角色性别
	/// </summary>
	public enum ROLESEXTYPE {
		Girl = 0,
		Boy = 1
	}
}
