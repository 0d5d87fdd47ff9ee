/*
 * General table cache: the first GetInstance call parses Config/MilitaryGeneral through HRXmlTable
 * into one MilitaryGeneralData per row keyed by GeneralID, and later calls reuse it. Lookups
 * return the cached row object or null.
 */
using System.Collections.Generic;
using PublicClass;
/// <summary>
/// 武将表 Config/MilitaryGeneral.xml
/// </summary>
public class HRXmlMilitaryGeneral {
	private static HRXmlMilitaryGeneral mInstance = null;
	public static HRXmlMilitaryGeneral GetInstance(){
		if(mInstance == null){
			mInstance = new HRXmlMilitaryGeneral();
			foreach(Dictionary<string, string> row in HRXmlTable.LoadRows("Config/MilitaryGeneral")){
				MilitaryGeneralData data = new MilitaryGeneralData();
				data.GeneralID = PublicFunction.GetIntFromDic(row, "GeneralID");
				data.Name = PublicFunction.GetStringFromDic(row, "Name");
				data.Quality = PublicFunction.GetIntFromDic(row, "Quality");
				data.IconImageID = PublicFunction.GetIntFromDic(row, "IconImageID");
				// A duplicate GeneralID keeps the last row; a missing or non-numeric id becomes
				// key 0.
				mInstance.mDicData[data.GeneralID] = data;
			}
		}
		return mInstance;
	}
	private Dictionary<int, MilitaryGeneralData> mDicData = new Dictionary<int, MilitaryGeneralData>();
	/// <summary>
	/// 没有此武将时返回null
	/// </summary>
	public MilitaryGeneralData GetGeneralDataForID(int id){
		MilitaryGeneralData data;
		return mDicData.TryGetValue(id, out data) ? data : null;
	}
}
