/*
 * Reward row for HRSceneArmyGift; Level drives name colour and frame.
 */
namespace PublicClass {
	/// <summary>
	/// 公用奖励显示数据
	/// </summary>
	public class PublicRewardData {
		public int Id;
		public int Num;
		public int Level;
		public int ImageId;
		public string Name;
	}
}
