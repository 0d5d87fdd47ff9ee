/*
 * Shows the mystery gift bag panel: four reward slots built from HRXmlVip gift-pack data, plus
 * buttons that lead to HRSceneVip, HRSceneReward and HRSceneHome. During message setup the scene
 * posts its own init notification and marks itself ready when that notification arrives. During
 * scene setup it loads the gift list, clones the N1 slot for the first four entries, configures
 * the shared main UI frame, and then wires click listeners. Clicking a slot opens tips for the
 * goods id stored as the slot's name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZalveFen;
using PublicClass;

public class HRSceneMysteryGiftBag:GTScene{

	/// <summary>
	/// Slot template. CloneTiem clones it four times and then hides it.
	/// </summary>
	private GameObject mN1;
	protected GameObject mBtnGiftBag;
	/// <summary>
	/// Replaced by HRXmlVip's list in OnInitSceneData. CloneTiem reads its first four entries.
	/// </summary>
	protected List<GiftPackData> mListData = new List<GiftPackData>();
	protected override void OnStart ()
	{
		
		base.OnStart ();
		if(DebugLogSwitch == true){
		}
	}
	
	protected override void OnOnDestroy(){
		base.OnOnDestroy ();
		StopAllCoroutines();
	}
	
	protected override void OnUpdate(){
		
		base.OnUpdate ();
	}
	
	protected override void OnLateUpdate ()
	{
		base.OnLateUpdate ();
	}
	
	protected override void OnSecondUpdate ()
	{
		base.OnSecondUpdate ();
	}
	
	protected override void OnClickUIButton(GameObject click)
	{
		base.OnClickUIButton (click);
		DealClickUIButton (click);
	}
	
	protected override void OnRefreshData ()
	{
		base.OnRefreshData ();
	}
	
	protected override void OnInitScenePath ()
	{
		base.OnInitScenePath ();
		SetScenePath ("UI/MysteryShop/PanelGiftBag.prefab");
	}
	
	protected override void OnInitMsgData ()
	{
		base.OnInitMsgData ();
		// The observer must be added before the post below, because the handler for that post is
		// what marks the message stage done.
		RegisterMessage();
		NotificationCenter.DefaultCenter().PostNotification(this, "ReturnMysteryGiftBagInit");
	}
	
	protected override void OnInitSceneData ()
	{
		base.OnInitSceneData ();
	
		// The data is loaded before InitXmlData because CloneTiem indexes into it.
		mListData = HRXmlVip.GetInstance().GetListData();
		InitXmlData(mUI);

		if (mUI != null) {
			// Runs after InitXmlData, so the four clones already exist. Without includeInactive,
			// the hidden N1 template is skipped and gets no listener.
			BoxCollider[] colliders = mUI.GetComponentsInChildren<BoxCollider>();
			foreach(BoxCollider box in colliders){
				UIEventListener listener = UIEventListener.Get (box.gameObject);
				listener.onClick = ClickUIButton;
			}
		}
	}
	
	private void RegisterMessage(){
		NotificationCenter.DefaultCenter ().AddObserver (this, "ReturnMysteryGiftBagInit");
	}
	/// <summary>
	/// Reached through the notification this scene posts to itself in OnInitMsgData.
	/// </summary>
	private void ReturnMysteryGiftBagInit(Notification ev){
		SetMsgOverFlag (true);
	}
	
	private void DealClickUIButton(GameObject click){
		if(DebugLogSwitch == true){
			Debug.Log ("Click=" + click.name);
		}
		if(click.name.Equals("BtnGiftBag")){
			HRLogicNoviceGuide.GetInstance().CloseNoviceGuide();
			// The shop show value is set to 4 before HRSceneVip opens.
			HRLogicShop.GetInstance().SetShopShowScenc(4);
			HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneVip),PANELTYPE.PanelBoxNoEffect,true,null,true);
		}else{
			// Slot names hold the goods id. A name that does not parse leaves id at 0, which is
			// still passed to OpenTips.
			int id = 0;
			int.TryParse(click.name, out id);
			HRLogicTips.GetInstance().OpenTips(MAINUITYPE.Activity,id,1);
		}
	}
	
	private void InitXmlData(GameObject ui){
		GameObject mS1 = null;
		GameObject mS2 = null;
		// Includes inactive objects, so N1, S1, S2 and BtnGiftBag are found even when hidden. If a
		// name repeats, the last match wins.
		Transform[] ltranList= ui.GetComponentsInChildren<Transform>(true);
		foreach (Transform tran in ltranList) {
			if(tran.gameObject.name == "N1"){
				mN1 = tran.gameObject;
			}else if(tran.gameObject.name == "S1"){
				mS1 = tran.gameObject;
			}else if(tran.gameObject.name == "S2"){
				mS2 = tran.gameObject;
			}else if(tran.gameObject.name == "BtnGiftBag"){
				mBtnGiftBag = tran.gameObject;
			}
		}
		// The copy runs only when both S1 and S2 were found.
		if(mS1 != null && mS2 != null){
			PublicFunction.CopyComponent(mS2,mS1);
		}
		// mN1 must have been found above, or cloning throws.
		CloneTiem();

		// Configures the shared main UI frame: the side scenes and bars are turned off and the
		// black backdrop on. The bottom left and right buttons are bound to ClickBtnLeftState and
		// ClickBtnRightState.
		HRLogicMainUI.GetInstance().SetHomeChatSceneState(false);
		HRLogicMainUI.GetInstance().SetHomeMailSceneState(false);
		HRLogicMainUI.GetInstance().SetBottomBtnState(false);
		HRLogicMainUI.GetInstance().SetSpriteBlackState(true);
		HRLogicMainUI.GetInstance().SetSceneIsBigPanel(false);
		HRLogicMainUI.GetInstance().SetLeftRightArrowState(false);
		HRLogicMainUI.GetInstance().SetScrollBarState(null);
		
		HRLogicMainUI.GetInstance().SetTopLineState(false);
		HRLogicMainUI.GetInstance().SetTopTitleState(null);
		HRLogicMainUI.GetInstance().SetTopTitleState("");
		HRLogicMainUI.GetInstance().SetBottomTextState(string.Empty);
		HRLogicMainUI.GetInstance().SetBottomBtnLeftState(true,true,"btn_130_n",new UIEventListener.VoidDelegate(ClickBtnLeftState));
		HRLogicMainUI.GetInstance().SetBottomBtnRightState(true, true, "btn_131_n", new UIEventListener.VoidDelegate(ClickBtnRightState));
		HRLogicMainUI.GetInstance().SetBottomBtnCenterState(false, string.Empty, null);
		HRLogicMainUI.GetInstance().ShowPublicScene();
		
	
	
		HRLogicMainUI.GetInstance().SetTopButtonState (null);

	}

	private void CloneTiem(){
		for(int i = 0 , count = 4; i < count; i++){
			GameObject item = null;
			item = GameObject.Instantiate(mN1.gameObject) as GameObject;
			item.transform.parent = mN1.transform.parent;
			item.transform.localEulerAngles = mN1.transform.localEulerAngles;
			item.transform.localScale = mN1.transform.localScale;
			// Slots are placed 130 apart in x starting at -195, giving -195, -65, 65 and 195, and
			// keep N1's y and z.
			item.transform.localPosition = new Vector3(-195 + 130f * i,mN1.transform.localPosition.y,mN1.transform.localPosition.z);
			GiftPackData data = new GiftPackData();
			// mListData must hold at least four entries, or this index throws.
			data = mListData[i];
			// The name carries the goods id for DealClickUIButton to parse.
			item.name = data.GoodsId.ToString();
			UILabel mName = PublicFunction.GetComponentByLocalPath<UILabel>(item, "Name");
			UILabel mNums = PublicFunction.GetComponentByLocalPath<UILabel>(item, "Nums");
			UISprite mMain = item.GetComponent<UISprite>();
			UISprite mLevel = PublicFunction.GetComponentByLocalPath<UISprite>(item, "N1b");
			TIPSTYPE mTipsType = HRLogicTips.GetInstance().GetTipsTypeforID(data.GoodsId);
			// Only props and equipment are filled in. Any other tips type leaves the clone showing
			// the template's content.
			if(mTipsType == TIPSTYPE.Props){
				PublicClass.PropsData lPropData = HRXmlProps.GetInstance().GetPropsDataForID(data.GoodsId);
				if(lPropData != null){
					if(mName != null){ 
						// Goods id 24002 gets a localized suffix after its name.
						if(data.GoodsId == 24002){
							mName.text = lPropData.Name + PLocalization.Localize("UIMySteryShopLabelReward");
						}else {
							mName.text = lPropData.Name;
						}
						HRSceneManager.GetInstance().SetPublicLabelColor(mName, lPropData.Quality);
					}
					// The count label is set only for amounts above 1, so a single item keeps the
					// template's text.
					if(mNums != null && data.GoodsNum > 1){
						mNums.text = data.GoodsNum.ToString();
					}
					HRSceneManager.GetInstance().SetPublicIconImage(data.GoodsId, mMain, lPropData.IconID, mLevel, lPropData.Quality, true);
				}
			}else if(mTipsType == TIPSTYPE.Equipment){
				PublicClass.EquipmentData lEquipData = HRXmlEquipment.GetInstance().GetEquipmentDataforID(data.GoodsId);
				if(lEquipData != null){
					if(mName != null){
						mName.text = lEquipData.EquipName;
						HRSceneManager.GetInstance().SetPublicLabelColor(mName, lEquipData.Quality);
					}
					if(mNums != null && data.GoodsNum > 1){
						mNums.text = data.GoodsNum.ToString();
					}
					HRSceneManager.GetInstance().SetPublicIconImage(data.GoodsId, mMain, lEquipData.IconID, mLevel, lEquipData.Quality, true);
				}
			}
		}
		// The template is hidden after cloning, so only the four copies show.
		mN1.SetActive(false);
	}
	
	void ClickBtnLeftState(GameObject click)
	{
		HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneReward), PANELTYPE.PanelBoxNoEffect,true,null,true);
	}
	void ClickBtnRightState(GameObject click)
	{
		HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneHome), PANELTYPE.PanelScene,true,null,true);
		// After switching to HRSceneHome, a notification tells the home scene to refresh.
		NotificationCenter.DefaultCenter().PostNotification(this, "ReturnRefreshHomeScene");
	}
}
