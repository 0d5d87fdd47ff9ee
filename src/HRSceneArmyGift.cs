/*
 * Shows the reward preview box for an army corps duplicate. The prefab path is set, message
 * loading is marked done at once, and on scene data init every collider found is routed to
 * ClickUIButton, where only BtnClose acts. A PUIWrapContent list is then built from mList, one row
 * per reward, with each row filled by InitItemData. Callers must fill mList before OnInitSceneData
 * runs, since the row count is taken from it only then.
 */
using System.Collections.Generic;
using UnityEngine;
using ZalveFen;
using PublicClass;
/// <summary>
/// 军团副本通关奖励预览框
/// mList和mListBool（副本ID）在ShowScene之后设置，mList在OnInitSceneData时读取
/// </summary>
public class HRSceneArmyGift : GTScene {
	/// <summary>
	/// Read once in OnInitSceneData to set the row count; an empty list shows no rows.
	/// </summary>
	public List<PublicRewardData> mList = new List<PublicRewardData>();
	public int mListBool = 0;

	protected override void OnClickUIButton(GameObject click){
		base.OnClickUIButton(click);
		if(click.name.Equals("BtnClose")){
			GTSceneManager.GetInstance().DestoryScene(this);
		}
	}
	protected override void OnInitScenePath(){
		base.OnInitScenePath();
		SetScenePath("UI/ArmyCorpDuplicate/PanelArmyGift.prefab");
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
		// With first 0 and maxNum set to the count, Reset builds rows 0 to Count-1 and calls
		// InitItemData for each.
		PUIWrapContent wrap = PublicFunction.GetComponentByLocalPath<PUIWrapContent>(mUI, "Items");
		wrap.first = 0;
		wrap.maxNum = mList.Count;
		wrap.updateItemCallback = InitItemData;
		wrap.Reset(false);
	}
	/// <summary>
	/// index is a row number below mList.Count, so it indexes mList directly; Level sets both the
	/// name colour and the quality frame sprite.
	/// </summary>
	private void InitItemData(GameObject item, int index){
		UILabel labelName = PublicFunction.GetComponentByLocalPath<UILabel>(item, "LabelName");
		labelName.text = mList[index].Name;
		HRSceneManager.GetInstance().SetPublicLabelColor(labelName, mList[index].Level);
		HRSceneManager.GetInstance().SetPublicIconImage(mList[index].Id, PublicFunction.GetComponentByLocalPath<UISprite>(item, "SpriteIcon"), mList[index].ImageId,
			PublicFunction.GetComponentByLocalPath<UISprite>(item, "SpriteIcon/SpriteQuality"), mList[index].Level, true);
		PublicFunction.GetComponentByLocalPath<UILabel>(item, "LabelNum").text = mList[index].Num.ToString();
	}
}
