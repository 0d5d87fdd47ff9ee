/*
 * Item tip box: callers set mItemId and mItemNum after ShowScene, and on scene data init the panel
 * asks HRLogicTips for the item's kind, reads name, quality and icon id from the matching table,
 * and fills the name label, icon, quality frame and count. Kinds other than props, equipment or
 * generals leave the name unset and colour it as quality 0. Clicking BtnClose destroys the scene.
 */
using UnityEngine;
using PublicClass;
/// <summary>
/// 物品提示框：名称、图标、数量
/// 物品id和数量在ShowScene之后设置，OnInitSceneData时读取
/// </summary>
public class HRSceneTips : GTScene {
	public int mItemId = 0;
	public int mItemNum = 0;

	protected override void OnClickUIButton(GameObject click){
		base.OnClickUIButton(click);
		if(click.name.Equals("BtnClose")){
			GTSceneManager.GetInstance().DestoryScene(this);
		}
	}
	protected override void OnInitScenePath(){
		base.OnInitScenePath();
		SetScenePath("UI/Public/PanelTips.prefab");
	}
	protected override void OnInitMsgData(){
		base.OnInitMsgData();
		SetMsgOverFlag(true);
	}
	protected override void OnInitSceneData(){
		base.OnInitSceneData();
		foreach(BoxCollider box in mUI.GetComponentsInChildren<BoxCollider>()){
			UIEventListener.Get(box.gameObject).onClick = ClickUIButton;
		}
		UILabel labelName = PublicFunction.GetComponentByLocalPath<UILabel>(mUI, "LabelName");
		UISprite spriteIcon = PublicFunction.GetComponentByLocalPath<UISprite>(mUI, "SpriteIcon");
		UISprite spriteQuality = PublicFunction.GetComponentByLocalPath<UISprite>(mUI, "SpriteIcon/SpriteQuality");
		// The count is shown as given, so 0 displays as 0.
		PublicFunction.GetComponentByLocalPath<UILabel>(mUI, "LabelNum").text = mItemNum.ToString();
		// Stays 0 when no branch matches, which gives white.
		int quality = 0;
		// An id whose kind matches a branch must also exist in that table, since each table lookup
		// returns null when the id is absent and the row is used directly.
		TIPSTYPE type = HRLogicTips.GetInstance().GetTipsTypeforID(mItemId);
		if(type == TIPSTYPE.Props){
			PropsData props = HRXmlProps.GetInstance().GetPropsDataForID(mItemId);
			labelName.text = props.Name;
			quality = props.Quality;
			HRSceneManager.GetInstance().SetPublicIconImage(mItemId, spriteIcon, props.IconID, spriteQuality, props.Quality, true);
		}else if(type == TIPSTYPE.Equipment){
			EquipmentData equipment = HRXmlEquipment.GetInstance().GetEquipmentDataforID(mItemId);
			labelName.text = equipment.EquipName;
			quality = equipment.Quality;
			HRSceneManager.GetInstance().SetPublicIconImage(mItemId, spriteIcon, equipment.IconID, spriteQuality, equipment.Quality, true);
		}else if(type == TIPSTYPE.Generals){
			MilitaryGeneralData general = HRXmlMilitaryGeneral.GetInstance().GetGeneralDataForID(mItemId);
			labelName.text = general.Name;
			quality = general.Quality;
			HRSceneManager.GetInstance().SetPublicIconImage(mItemId, spriteIcon, general.IconImageID, spriteQuality, general.Quality, true);
		}
		// Set after the branches so every case, including no match, gets a colour.
		HRSceneManager.GetInstance().SetPublicLabelColor(labelName, quality);
	}
}
