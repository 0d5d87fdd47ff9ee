namespace PublicClass {
	/// <summary>
	/// 军团数据
	/// </summary>
	public class ArmyCorpData {
		public int Id;
		public string Name;
	}
}
