namespace PublicClass {
	/// <summary>
	/// 物品提示类型，None为没有此物品
	/// </summary>
	public enum TIPSTYPE {
		None,
		Props,
		Equipment,
		Generals,
		Treasure
	}
}
