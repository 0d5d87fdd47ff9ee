namespace PublicClass {
	/// <summary>
	/// 礼包中的一件物品
	/// </summary>
	public class GiftPackData {
		public int GoodsId;
		public int GoodsNum;
	}
}
