namespace PublicClass {
	/// <summary>
	/// 打开邮件的途径
	/// </summary>
	public enum OPENMAILWAY {
		FromHome
	}
}
