/*
 * Shows a gift preview as a grid of items split into star tabs. When scene data is initialised,
 * every active collider is routed to ButtonEvent, five star lists are fetched from
 * HRLogicMysteryShop, and the star-5 tab is marked pressed and drawn. Each tab click restyles the
 * tab buttons, stops any running fill and starts CreateItems on that tab's list. CreateItems
 * reuses the rows under Items and clones the hidden Item template only when it needs more. Either
 * recruit notification, or the BtnCloes button, destroys the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Vectrosity;
using ZalveFen;
using PublicClass;

public class HRSceneLookGift : GTScene{
	/// <summary>
	/// Hidden template row. CreateItems clones it, and CalculateItemPosition reads its local
	/// position as the grid origin.
	/// </summary>
	protected GameObject mItem;
	/// <summary>
	/// Parent of every cloned row. Its child count decides which branch CreateItems takes.
	/// </summary>
	protected GameObject mItems;
	protected UIScrollView mPanelMove;
	/// <summary>
	/// Per-star lists. FindChildrens replaces these empty lists with the ones HRLogicMysteryShop
	/// returns.
	/// </summary>
	List<IndianaDataTen> mListStar5 = new List<IndianaDataTen>();
	List<IndianaDataTen> mListStar4 = new List<IndianaDataTen>();
	List<IndianaDataTen> mListStar3 = new List<IndianaDataTen>();
	List<IndianaDataTen> mListStar2 = new List<IndianaDataTen>();
	List<IndianaDataTen> mListStar1 = new List<IndianaDataTen>();
	protected int mType = 1;
	protected override void OnStart ()
	{
		
		base.OnStart ();
		if(DebugLogSwitch == true){
		}
	}

	protected override void OnOnDestroy(){
		base.OnOnDestroy ();
		// Stops a CreateItems run that may still be waiting at a yield, so it does not resume
		// after the scene is destroyed.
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
		ButtonEvent (click);
	}
	
	protected override void OnRefreshData ()
	{
		base.OnRefreshData ();
	}
	
	protected override void OnInitScenePath ()
	{
		// Observers are added at path setup, so the two recruit notifications can close the scene
		// from then on.
		RegisterMessage();
		base.OnInitScenePath ();
		SetScenePath ("UI/MysteryShop/PanelLookGift.prefab");
	}
	
	protected override void OnInitMsgData ()
	{
		base.OnInitMsgData ();
		// The message stage is marked complete immediately rather than after a reply notification.
		SetMsgOverFlag (true);
	}
	
	protected override void OnInitSceneData ()
	{
		base.OnInitSceneData ();
		
		if (mUI != null) {
			// Every BoxCollider under the panel, the tabs included, reports clicks through
			// ClickUIButton, which forwards to ButtonEvent. Inactive objects are skipped, so rows
			// cloned later by CreateItems get no listener from this loop.
			foreach (BoxCollider box in mUI.GetComponentsInChildren<BoxCollider>()) {
				UIEventListener listener = UIEventListener.Get (box.gameObject);
				listener.onClick = ClickUIButton;
			}
			// Runs after the listeners are attached and also starts the first grid fill.
			FindChildrens();
		}
	}
	
	private void RegisterMessage(){
		NotificationCenter.DefaultCenter ().AddObserver (this, "ReturnRecruitGodOnce");
		NotificationCenter.DefaultCenter ().AddObserver (this, "ReturnRecruitGodTen");
	}
	private void FindChildrens()
	{
		mPanelMove = PublicFunction.GetComponentByLocalPath<UIScrollView> (mUI,"PanelMove");
		GameObject btnStar5 = PublicFunction.GetComponentByLocalPath<PUIImageButton> (mUI, "PanelBg/BtnStar5").gameObject;
		mItem = PublicFunction.GetComponentByLocalPath<Transform> (mUI, "PanelMove/Item").gameObject;
		mItems = PublicFunction.GetComponentByLocalPath<Transform> (mUI, "PanelMove/Items").gameObject;
		mListStar5 = HRLogicMysteryShop.GetInstance ().GetGiftLoolListStar5 ();
		mListStar4 = HRLogicMysteryShop.GetInstance ().GetGiftLoolListStar4 ();
		mListStar3 = HRLogicMysteryShop.GetInstance ().GetGiftLoolListStar3 ();
		mListStar1 = HRLogicMysteryShop.GetInstance ().GetGiftLoolListStar1 ();
		mListStar2 = HRLogicMysteryShop.GetInstance ().GetGiftLoolListStar2 ();
		// The template is hidden so it never shows as a row. Clones made from it start inactive
		// until CreateItems activates them.
		mItem.SetActive (false);
		// Only the star-5 tab is marked pressed here. The others keep whatever state the prefab
		// gives them.
		btnStar5.GetComponent<PUIImageButton>().currentType = PUIImageButton.BTNTYPE.Downed;
		StartCoroutine (CreateItems (mListStar5));
	}
	
	private void ButtonEvent(GameObject button)
	{
		if(DebugLogSwitch == true){
			Debug.Log ("Click=" + button.name);
		}
		// BtnCloes destroys this scene. BtnClose, handled last, opens HRScenUnchartenTreaure
		// instead.
		if(button.name.Equals("BtnCloes")){
			GTSceneManager.GetInstance().DestoryScene(this);


		}else if(button.name.Equals("BtnStar5")){
			// Passing true includes inactive buttons. Every tab is reset to Normal, and only the
			// clicked one, matched by name, is set to Downed.
			foreach(PUIImageButton pui in mUI.GetComponentsInChildren<PUIImageButton> (true)){
				if(pui.name != button.name){
					pui.currentType = PUIImageButton.BTNTYPE.Normal;
				}else{
					pui.currentType = PUIImageButton.BTNTYPE.Downed;
				}
			}
			// An earlier fill may still be paused at a yield. Stopping it first keeps two runs
			// from writing rows from different lists.
			StopAllCoroutines();
			StartCoroutine (CreateItems (mListStar5));
		}else if(button.name.Equals("BtnStar4")){
			foreach(PUIImageButton pui in mUI.GetComponentsInChildren<PUIImageButton> (true)){
				if(pui.name != button.name){
					pui.currentType = PUIImageButton.BTNTYPE.Normal;
				}else{
					pui.currentType = PUIImageButton.BTNTYPE.Downed;
				}
			}
			StopAllCoroutines();
			StartCoroutine (CreateItems (mListStar4));
		}else if(button.name.Equals("BtnStar3")){
			foreach(PUIImageButton pui in mUI.GetComponentsInChildren<PUIImageButton> (true)){
				if(pui.name != button.name){
					pui.currentType = PUIImageButton.BTNTYPE.Normal;
				}else{
					pui.currentType = PUIImageButton.BTNTYPE.Downed;
				}
			}
			StopAllCoroutines();
			StartCoroutine (CreateItems (mListStar3));
		}else if(button.name.Equals("BtnStar1")){
			foreach(PUIImageButton pui in mUI.GetComponentsInChildren<PUIImageButton> (true)){
				if(pui.name != button.name){
					pui.currentType = PUIImageButton.BTNTYPE.Normal;
				}else{
					pui.currentType = PUIImageButton.BTNTYPE.Downed;
				}
			}
			StopAllCoroutines();
			StartCoroutine (CreateItems (mListStar1));
		}else if(button.name.Equals("BtnStar2")){
			// Only the star-2 tab checks for an empty list. It shows a localized warning and
			// leaves the tabs and grid as they were.
			if(mListStar2.Count == 0){
				HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIArmyCorpDuplicate52"));
			}else{
				foreach(PUIImageButton pui in mUI.GetComponentsInChildren<PUIImageButton> (true)){
					if(pui.name != button.name){
						pui.currentType = PUIImageButton.BTNTYPE.Normal;
					}else{
						pui.currentType = PUIImageButton.BTNTYPE.Downed;
					}
				}
				StopAllCoroutines();
				StartCoroutine (CreateItems (mListStar2));
			}
			
		}
		else if(button.name.Equals("BtnClose")){
			HRLogicMainUI.GetInstance().MainShowScene(typeof(HRScenUnchartenTreaure), PANELTYPE.PanelBoxNoEffect,true, null, true);
		}
	}

	void ReturnRecruitGodOnce(Notification ev){
		// ev.data must be a ResultData, or the cast throws before the scene is destroyed.
		ResultData lMessage = (ResultData)ev.data;
		GTSceneManager.GetInstance().DestoryScene(this);
	}
	
	void ReturnRecruitGodTen(Notification ev){
		ResultData lMessage = (ResultData)ev.data;
		GTSceneManager.GetInstance().DestoryScene(this);
	}
	
	/// <summary>
	/// Fills the grid from list, reusing the Items children and only cloning the template when
	/// there are too few. Each tab click stops an earlier run before it starts a new one.
	/// </summary>
	protected IEnumerator CreateItems(List<PublicClass.IndianaDataTen> list){
		// The scroll view is reset first, so a new tab starts from its reset position.
		mPanelMove.ResetPosition ();
		// Existing rows are compared with the list length. Too few rows means more are cloned, too
		// many means extras are hidden, and an exact match means every row is filled.
		if (mItems.transform.childCount < list.Count) {
			for (int i = 0; i < list.Count; i++) {
				GameObject lcopy = null;
				mItem.SetActive(false);
				// Each clone is parented at once, so childCount grows by one per clone. With 3
				// rows and 8 entries, indices 0-2 reuse rows and 3-7 are cloned.
				if(i >= mItems.transform.childCount){
					lcopy = GameObject.Instantiate(mItem) as GameObject;
					lcopy.name = i.ToString();
					lcopy.transform.parent = mItems.transform;
					lcopy.transform.localScale = Vector3.one;
					// Only new clones are positioned. Reused rows keep the positions they got when
					// first cloned.
					lcopy.transform.localPosition = CalculateItemPosition(i);
					mItem.SetActive(false);
				}else if(i < mItems.transform.childCount){
					lcopy = mItems.transform.GetChild(i).gameObject;
				}
				if(lcopy == null){
					continue;
				}else{
					// Rows hidden by an earlier, shorter tab are shown again here.
					lcopy.SetActive(true);
				}
				UILabel mLabelName = null;
				UISprite mSpriteMain = null;
				UISprite mSpriteQuality = null;
				// Sub-widgets are found by name anywhere under the row. The row must contain a
				// LabelName child, or the text assignment below throws.
				foreach(Transform tran in lcopy.GetComponentsInChildren<Transform> (true)){
					if(tran.name == "LabelName"){
						mLabelName = tran.GetComponent<UILabel>();
					}else if(tran.name == "SpriteMain"){
						mSpriteMain = tran.GetComponent<UISprite>();
					}else if(tran.name == "SpriteQuality"){
						mSpriteQuality = tran.GetComponent<UISprite>();
					}else if(tran.name == string.Empty){
					}
				}
				mLabelName.text = list[i].PropsName;
				int quality;
				// Stars above 4 are clamped into a local, so the list entry is unchanged. For
				// example, Star 5 gives quality 4 for the colour and frame.
				if(list[i].Star >4){
					quality = 4;
				}else{
					quality = list[i].Star;
				}
				HRSceneManager.GetInstance().SetPublicLabelColor(mLabelName, quality);
				HRSceneManager.GetInstance().SetPublicIconImage(list[i].Propsid, mSpriteMain, list[i].Imageid, mSpriteQuality, quality, true);
				// From index 25 on, every fifth row yields a frame (25, 30, 35, ...), spreading
				// large builds over several frames. A list of 25 or fewer entries fills without
				// pausing.
				if(i > 20 && i % 5 == 0){
					yield return 1;
				}
			}
		}else if(mItems.transform.childCount > list.Count){
			// Walks all existing rows. The first list.Count rows are filled and the rest hidden,
			// so an empty list hides every row.
			for (int i = 0; i < mItems.transform.childCount; i++) {
				GameObject lcopy = mItems.transform.GetChild(i).gameObject;
				if (i < list.Count){
					lcopy.SetActive(true);
					if(i >= mItems.transform.childCount){
						lcopy = GameObject.Instantiate(mItem) as GameObject;
						lcopy.name = i.ToString();
						lcopy.transform.parent = mItems.transform;
						lcopy.transform.localScale = Vector3.one;
						lcopy.transform.localPosition = CalculateItemPosition(i);
						mItem.SetActive(false);
					}else if(i < mItems.transform.childCount){
						lcopy = mItems.transform.GetChild(i).gameObject;
					}
					if(lcopy == null){
						continue;
					}
					UILabel mLabelName = null;
					UISprite mSpriteMain = null;
					UISprite mSpriteQuality = null;
					foreach(Transform tran in lcopy.GetComponentsInChildren<Transform> (true)){
						if(tran.name == "LabelName"){
							mLabelName = tran.GetComponent<UILabel>();
						}else if(tran.name == "SpriteMain"){
							mSpriteMain = tran.GetComponent<UISprite>();
						}else if(tran.name == "SpriteQuality"){
							mSpriteQuality = tran.GetComponent<UISprite>();
						}else if(tran.name == string.Empty){
						}
					}
					int quality;
					if(list[i].Star >4){
						quality = 4;
					}else{
						quality = list[i].Star;
					}
					mLabelName.text = list[i].PropsName;
					HRSceneManager.GetInstance().SetPublicLabelColor(mLabelName, quality);
					HRSceneManager.GetInstance().SetPublicIconImage(list[i].Propsid, mSpriteMain, list[i].Imageid, mSpriteQuality, quality, true);
				}else{
					lcopy.SetActive(false);
				}
			}
		}else{
			// Row count equals entry count here, so every row is shown and filled without
			// yielding.
			for (int i = 0; i < mItems.transform.childCount; i++) {
				GameObject lcopy = mItems.transform.GetChild(i).gameObject;
				lcopy.SetActive(true);
				UILabel mLabelName = null;
				UISprite mSpriteMain = null;
				UISprite mSpriteQuality = null;
				foreach(Transform tran in lcopy.GetComponentsInChildren<Transform> (true)){
					if(tran.name == "LabelName"){
						mLabelName = tran.GetComponent<UILabel>();
					}else if(tran.name == "SpriteMain"){
						mSpriteMain = tran.GetComponent<UISprite>();
					}else if(tran.name == "SpriteQuality"){
						mSpriteQuality = tran.GetComponent<UISprite>();
					}else if(tran.name == string.Empty){
					}
				}
				mLabelName.text = list[i].PropsName;
				// Here the clamp is written back into list[i].Star, so the entry keeps Star 4
				// afterwards.
				if(list[i].Star >4){
					list[i].Star = 4;
				}
				HRSceneManager.GetInstance().SetPublicLabelColor(mLabelName, list[i].Star);
				HRSceneManager.GetInstance().SetPublicIconImage(list[i].Propsid, mSpriteMain, list[i].Imageid, mSpriteQuality, list[i].Star, true);
			}
		}
		// Re-hides the template and yields once more before the coroutine ends.
		mItem.SetActive(false);
		yield return 1;
	}
	
	/// <summary>
	/// Maps a row index to a grid slot relative to the template's position. The grid is six columns
	/// wide, with columns 115 apart and rows 143 apart going down.
	/// </summary>
	Vector2 CalculateItemPosition(int count){
		Vector2 baseV2 = mItem.transform.localPosition;
		if(count == 0){
			return baseV2;
		}else if(count <= 5){
			float _x = 0;
			float _y = baseV2.y;
			_x = baseV2.x + (115) * count;
			return new Vector2(_x, _y);
		}else if(count % 6 == 0){
			float _x = baseV2.x;
			float _y = 0;
			_y = baseV2.y - 143 * (count / 6);
			return new Vector2(_x, _y);
		}else{
			float _x = 0;
			float _y = 0;
			// Other indices use column count mod 6 and row count / 6. For example, index 8 gives
			// column 2 (x + 230) and row 1 (y - 143).
			int ncount = (count / 6);
			_x = baseV2.x + (count - 6 * ncount) * 115;
			_y = baseV2.y - (count / 6) * 143;
			return new Vector2(_x,_y);
		}
	}
}
