/*
 * One Equipment.xml row as loaded and cached by HRXmlEquipment.
 */
namespace PublicClass {
	/// <summary>
	/// 装备表的一行
	/// </summary>
	public class EquipmentData {
		public int EquipID;
		public string EquipName;
		public int Quality;
		public int IconID;
	}
}
