/*
 * On first use, reads the gift rows from Config/MysteryShopGift and groups them by Star into lists
 * for stars 1 to 5, dropping rows with any other star. Later calls reuse these cached lists; each
 * of the five public methods returns one star's list.
 */
using System.Collections.Generic;
using PublicClass;
/// <summary>
/// 神秘商店逻辑：奖池礼物 Config/MysteryShopGift.xml，按星级分表
/// </summary>
public class HRLogicMysteryShop : GTLogic {
	private static HRLogicMysteryShop mInstance = null;
	public static HRLogicMysteryShop GetInstance(){
		if(mInstance == null){
			mInstance = InstanceLogic<HRLogicMysteryShop>();
		}
		return mInstance;
	}
	private Dictionary<int, List<IndianaDataTen>> mDicGiftLook = null;			// 星级 -> 礼物

	private List<IndianaDataTen> GetGiftLoolList(int star){
		if(mDicGiftLook == null){
			mDicGiftLook = new Dictionary<int, List<IndianaDataTen>>();
			for(int i = 1; i <= 5; i++){
				mDicGiftLook[i] = new List<IndianaDataTen>();
			}
			foreach(Dictionary<string, string> row in HRXmlTable.LoadRows("Config/MysteryShopGift")){
				IndianaDataTen data = new IndianaDataTen();
				data.Propsid = PublicFunction.GetIntFromDic(row, "Propsid");
				data.PropsName = PublicFunction.GetStringFromDic(row, "PropsName");
				data.Star = PublicFunction.GetIntFromDic(row, "Star");
				data.Imageid = PublicFunction.GetIntFromDic(row, "Imageid");
				if(mDicGiftLook.ContainsKey(data.Star)){
					mDicGiftLook[data.Star].Add(data);
				}
			}
		}
		// Only 1 to 5 have lists, so any other star would throw KeyNotFoundException; the public
		// methods pass only 1 to 5.
		return mDicGiftLook[star];
	}
	public List<IndianaDataTen> GetGiftLoolListStar1(){
		return GetGiftLoolList(1);
	}
	public List<IndianaDataTen> GetGiftLoolListStar2(){
		return GetGiftLoolList(2);
	}
	public List<IndianaDataTen> GetGiftLoolListStar3(){
		return GetGiftLoolList(3);
	}
	public List<IndianaDataTen> GetGiftLoolListStar4(){
		return GetGiftLoolList(4);
	}
	public List<IndianaDataTen> GetGiftLoolListStar5(){
		return GetGiftLoolList(5);
	}
}
