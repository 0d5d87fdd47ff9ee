/*
 * Singleton for item tips: it classifies an ID by looking it up in the props, equipment and
 * general tables in that order, gives a prop's icon ID, and opens the tips scene with an item and
 * count.
 */
using PublicClass;
/// <summary>
/// 物品提示逻辑
/// </summary>
public class HRLogicTips : GTLogic {
	private static HRLogicTips mInstance = null;
	public static HRLogicTips GetInstance(){
		if(mInstance == null){
			mInstance = InstanceLogic<HRLogicTips>();
		}
		return mInstance;
	}
	/// <summary>
	/// 按物品所在的表判断提示类型，都没有时为None
	/// </summary>
	public TIPSTYPE GetTipsTypeforID(int id){
		// The first table holding the ID decides, so an ID in both props and equipment counts as
		// Props.
		if(HRXmlProps.GetInstance().GetPropsDataForID(id) != null){
			return TIPSTYPE.Props;
		}else if(HRXmlEquipment.GetInstance().GetEquipmentDataforID(id) != null){
			return TIPSTYPE.Equipment;
		}else if(HRXmlMilitaryGeneral.GetInstance().GetGeneralDataForID(id) != null){
			return TIPSTYPE.Generals;
		}
		return TIPSTYPE.None;
	}
	/// <summary>
	/// 道具的图片id（各尺寸共用一张图）
	/// </summary>
	public int GetPropsImageIDForID(int id, int size){
		PropsData data = HRXmlProps.GetInstance().GetPropsDataForID(id);
		// An unknown prop ID gives image 0.
		return data != null ? data.IconID : 0;
	}
	/// <summary>
	/// 打开物品提示框，显示物品名称和数量
	/// </summary>
	public void OpenTips(MAINUITYPE type, int id, int num){
		HRSceneTips tips = (HRSceneTips)GTSceneManager.GetInstance().ShowScene(typeof(HRSceneTips), PANELTYPE.PanelBox);
		// Set right after creation, before the scene's Start runs on a later frame, so its setup
		// sees these values.
		tips.mItemId = id;
		tips.mItemNum = num;
	}
}
