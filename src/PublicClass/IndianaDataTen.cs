/*
 * Holds one prize's item id, name, star count and image id.
 */
namespace PublicClass {
	/// <summary>
	/// 神秘商店奖池中的礼物
	/// </summary>
	public class IndianaDataTen {
		public int Propsid;
		public string PropsName;
		public int Star;
		public int Imageid;
	}
}
