/*
 * One MilitaryGeneral.xml row as loaded and cached by HRXmlMilitaryGeneral.
 */
namespace PublicClass {
	/// <summary>
	/// 武将表的一行
	/// </summary>
	public class MilitaryGeneralData {
		public int GeneralID;
		public string Name;
		public int Quality;
		public int IconImageID;
	}
}
