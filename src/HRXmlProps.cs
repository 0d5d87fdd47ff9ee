/*
 * Props table cache: the first GetInstance call parses Config/Props through HRXmlTable into one
 * PropsData per row keyed by ItemID, and later calls reuse it. Lookups return the cached object or
 * null.
 */
using System.Collections.Generic;
using PublicClass;
/// <summary>
/// 道具表 Config/Props.xml
/// </summary>
public class HRXmlProps {
	private static HRXmlProps mInstance = null;
	public static HRXmlProps GetInstance(){
		if(mInstance == null){
			mInstance = new HRXmlProps();
			foreach(Dictionary<string, string> row in HRXmlTable.LoadRows("Config/Props")){
				PropsData data = new PropsData();
				data.ItemID = PublicFunction.GetIntFromDic(row, "ItemID");
				data.Name = PublicFunction.GetStringFromDic(row, "Name");
				data.Quality = PublicFunction.GetIntFromDic(row, "Quality");
				data.IconID = PublicFunction.GetIntFromDic(row, "IconID");
				// A duplicate ItemID keeps the last row; a missing or non-numeric id becomes key
				// 0.
				mInstance.mDicData[data.ItemID] = data;
			}
		}
		return mInstance;
	}
	private Dictionary<int, PropsData> mDicData = new Dictionary<int, PropsData>();
	/// <summary>
	/// 没有此道具时返回null
	/// </summary>
	public PropsData GetPropsDataForID(int id){
		PropsData data;
		return mDicData.TryGetValue(id, out data) ? data : null;
	}
}
