/*
 * Equipment table cache: the first GetInstance call parses Config/Equipment through HRXmlTable
 * into one EquipmentData per row keyed by EquipID, and later calls reuse it. Lookups return the
 * cached row object or null.
 */
using System.Collections.Generic;
using PublicClass;
/// <summary>
/// 装备表 Config/Equipment.xml
/// </summary>
public class HRXmlEquipment {
	private static HRXmlEquipment mInstance = null;
	public static HRXmlEquipment GetInstance(){
		if(mInstance == null){
			mInstance = new HRXmlEquipment();
			foreach(Dictionary<string, string> row in HRXmlTable.LoadRows("Config/Equipment")){
				EquipmentData data = new EquipmentData();
				data.EquipID = PublicFunction.GetIntFromDic(row, "EquipID");
				data.EquipName = PublicFunction.GetStringFromDic(row, "EquipName");
				data.Quality = PublicFunction.GetIntFromDic(row, "Quality");
				data.IconID = PublicFunction.GetIntFromDic(row, "IconID");
				// A duplicate EquipID keeps the last row; a missing or non-numeric id becomes key
				// 0.
				mInstance.mDicData[data.EquipID] = data;
			}
		}
		return mInstance;
	}
	private Dictionary<int, EquipmentData> mDicData = new Dictionary<int, EquipmentData>();
	/// <summary>
	/// 没有此装备时返回null
	/// </summary>
	public EquipmentData GetEquipmentDataforID(int id){
		EquipmentData data;
		return mDicData.TryGetValue(id, out data) ? data : null;
	}
}
