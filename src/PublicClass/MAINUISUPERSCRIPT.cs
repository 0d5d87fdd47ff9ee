namespace PublicClass {
	/// <summary>
	/// 主界面角标
	/// </summary>
	public enum MAINUISUPERSCRIPT {
		MAIL
	}
}
