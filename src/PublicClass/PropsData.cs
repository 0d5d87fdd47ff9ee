/*
 * One Props.xml row as loaded and cached by HRXmlProps.
 */
namespace PublicClass {
	/// <summary>
	/// 道具表的一行
	/// </summary>
	public class PropsData {
		public int ItemID;
		public string Name;
		public int Quality;
		public int IconID;
	}
}
