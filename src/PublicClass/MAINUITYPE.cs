namespace PublicClass {
	/// <summary>
	/// 主界面类型
	/// </summary>
	public enum MAINUITYPE {
		Activity
	}
}
