namespace PublicClass {
	/// <summary>
	/// 战斗类型
	/// </summary>
	public enum COMBATTYPE {
		PVEPeople
	}
}
