/*
 * Drives the army corps duplicate screen, which has two modes: a browse list of open teams
 * (PanelShow) and the player's own team roster (PanelMove) with leader controls. OnInitMsgData
 * registers the server replies and requests the initial data. OnInitSceneData caches the prefab
 * objects and calls InitData, which re-reads the troop and rank lists from HRLogicGiftPack and
 * picks the mode from GetArmyNum(). Each successful create, join, kick, leave or dismiss reply
 * calls SetArmyDupli and then InitData again. Rows are drawn on demand by PUIWrapContent through
 * InitItemDatas or InitMoveItemDatas, and every button click ends in DealClickUIButton, which
 * finds a row by parsing the parent object's name as its index.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ZalveFen;
using PublicClass;

public class HRSceneTroops : GTScene
{
    /// <summary>
    /// Holds the last collider object named "Item" that OnInitSceneData finds while wiring click
    /// listeners.
    /// </summary>
    protected GameObject mItem = null;
    protected List<DailyTasks> mList = new List<DailyTasks>();
    protected GameObject mItems = null;
    protected GameObject mMoveItems = null;
    /// <summary>
    /// Header that shows the team leader's name; it is visible only in team-roster mode.
    /// </summary>
    protected GameObject mAchorTopRole = null;
    protected GameObject mBtnClose = null;
    protected int mNum = 0;
    /// <summary>
    /// Taken from the PanelShow object, so it is the scroll view of the browse list.
    /// </summary>
    protected UIScrollView mUIScrollView = null;
    protected GameObject mPanelMove = null;
    protected GameObject mPanelShow = null;
    /// <summary>
    /// Id of the duplicate this screen is about. It goes into the init request, the config lookup
    /// for team capacity and every create, join, kick, leave and combat request, so it should be
    /// set before the scene initialises.
    /// </summary>
    public int mDulipID = 0;
    /// <summary>
    /// Shown as text in the header by InitData, together with mIconID and mIconName; this scene
    /// only reads these three fields.
    /// </summary>
    public int mSiverNum = 0;
    public int mIconID = 0;
    public string mIconName = string.Empty;
    GameObject mBtnEnter = null;
    GameObject mBtnChart = null;
    GameObject Anchor = null;
    GameObject mSpriteRoleTItle = null;
    UISprite mSpriteCheck = null;
    /// <summary>
    /// Wrap content of the team roster. It is assigned only in the team-roster branch of InitData,
    /// and ReturnChangeSequence calls RefreshList on it.
    /// </summary>
    PUIWrapContent mWrapRank = null;
    protected UILabel mLabelBtnTextGet = null;
    /// <summary>
    /// Roster rows that InitMoveItemDatas indexes into. InitData replaces it with GetRankList(),
    /// and ReturnChangeSequence replaces it with the reordered list.
    /// </summary>
    List<ArmyCorpDuplicateData> mRankList = null;
    /// <summary>
    /// Auto-start toggle. While true, the first member row drawn for a full team sends a combat
    /// start request and turns the toggle off, so the request is sent once.
    /// </summary>
    protected bool mChckBol = false;
    // Use this for initialization
    protected override void OnStart()
    {
        base.OnStart();

        if (DebugLogSwitch)
        {

        }
    }
    protected override void OnOnDestroy()
    {
        base.OnOnDestroy();

        // Stops any coroutines still running on this scene once the base teardown has run.
        base.StopAllCoroutines();
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
    }

    protected override void OnLateUpdate()
    {
        base.OnLateUpdate();
    }

    protected override void OnSecondUpdate()
    {
        base.OnSecondUpdate();
    }

    protected override void OnClickUIButton(GameObject click)
    {
        base.OnClickUIButton(click);
        // The base handling runs first, then this screen's own dispatch by button name.
        DealClickUIButton(click);
    }

    protected override void OnRefreshData()
    {
        base.OnRefreshData();
    }

    protected override void OnInitScenePath()
    {
        base.OnInitScenePath();
        SetScenePath("UI/ArmyCorpDuplicate/Paneltroops.prefab");
    }

    protected override void OnInitMsgData()
    {
        base.OnInitMsgData();
        // Observers are registered before the request is sent, so a quick ReturnInitTroops reply
        // is not missed.
        RegisterMessage();
        //指挥军团副本界面接受消息
        HRLogicGiftPack.GetInstance().SendInitTroops("ReturnInitTroops", mDulipID);
    }

    protected override void OnInitSceneData()
    {
        base.OnInitSceneData();
        // When mUI is null no click listeners are wired, but the path lookups below still run
        // against gameObject.
        if (mUI != null)
        {
            // Passing true also returns colliders on inactive objects, so buttons under panels
            // that are hidden now still get listeners when they are shown later.
            BoxCollider[] mArray = mUI.GetComponentsInChildren<BoxCollider>(true);
            foreach (BoxCollider mCollier in mArray)
            {
                UIEventListener Listener = UIEventListener.Get(mCollier.gameObject);
                // Every collider click goes to ClickUIButton, and from there through
                // OnClickUIButton to DealClickUIButton.
                Listener.onClick = ClickUIButton;
                if (mCollier.gameObject.name == "Item")
                {
                    mItem = mCollier.gameObject;
                }
            }
        }
        // These local paths have to match the Paneltroops prefab hierarchy, because InitData and
        // the click handlers use the cached objects without checking them for null.
        mItems = PublicFunction.GetComponentByLocalPath<Transform>(gameObject, "Paneltroops/PanelShow/Items").gameObject;
        mPanelShow = PublicFunction.GetComponentByLocalPath<Transform>(gameObject, "Paneltroops/PanelShow").gameObject;
        mPanelMove = PublicFunction.GetComponentByLocalPath<Transform>(gameObject, "Paneltroops/PanelMove").gameObject;
        mUIScrollView = mPanelShow.GetComponent<UIScrollView>();
        mMoveItems = PublicFunction.GetComponentByLocalPath<Transform>(gameObject, "Paneltroops/PanelMove/Items").gameObject;
        mBtnEnter = PublicFunction.GetComponentByLocalPath<PUIImageButton>(gameObject, "Paneltroops/PanelBack/BtnEnter").gameObject;
        mBtnClose = PublicFunction.GetComponentByLocalPath<PUIImageButton>(gameObject, "Paneltroops/PanelBack/BtnClose").gameObject;
        Anchor = PublicFunction.GetComponentByLocalPath<Transform>(gameObject, "Paneltroops/PanelBack/AchorButton").gameObject;
        mAchorTopRole = PublicFunction.GetComponentByLocalPath<Transform>(gameObject, "Paneltroops/PanelBack/AchorTopRole").gameObject;
        // Both team-mode parts start hidden, and InitData then decides which panels to show.
        Anchor.SetActive(false);
        mAchorTopRole.SetActive(false);
        mSpriteRoleTItle = PublicFunction.GetComponentByLocalPath<Transform>(gameObject, "Paneltroops/PanelBack/AchorTopRole/SpriteRoleTItle").gameObject;
        //加载数据
        InitData();
    }
    //注册这个消息
    void RegisterMessage()
    {
        
        //跟新数据
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnInitTroops");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnCreatRank");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnAddRank");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnDimiss");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnGreatRankUpadata");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnAddRankUpadata");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnKiceOut");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnGoAway");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnOutRankdata");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnDisRank");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnKiceRankdata");
        //战斗结束后销毁消息
        NotificationCenter.DefaultCenter().AddObserver(this, "RetrunDestoryThis9");
        NotificationCenter.DefaultCenter().AddObserver(this, "RetrunDestoryThis10");
        NotificationCenter.DefaultCenter().AddObserver(this, "RetrunDestoryThis11");
       
        //换位置成功
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnChangeSequence");
    }
    //接受这个消息
    void ReturnInitTroops(Notification ev)
    {
        // Only reports through SetMsgOverFlag that the init reply has arrived; the payload is not
        // read.
        SetMsgOverFlag(true);
    }
    //接受这个消息
    void ReturnKiceOut(Notification ev)
    {
        // Result 0 is the only case handled. Any other result leaves the screen as it is.
        ResultData data = (ResultData)ev.data;
        if (data.Result == 0)
        {
            // Switches the mode value to 2 before InitData, so the redraw reflects the new team
            // state.
            HRLogicGiftPack.GetInstance().SetArmyDupli(2);
            InitData();
        }
    }
    //接受这个消息
    void ReturnChangeSequence(Notification ev)
    {
        ResultData data = (ResultData)ev.data;
        if (data.Result == 0)
        {
            // Takes the reordered roster and redraws the visible rows without a Reset. This needs
            // mWrapRank, which only the team-roster branch of InitData assigns.
            mRankList = HRLogicGiftPack.GetInstance().GetNewSequenceRankList();
            mWrapRank.RefreshList();
        }
    }
    //接受这个消息
    void ReturnCreatRank(Notification ev)
    {
        ResultData data = (ResultData)ev.data;
        if (data.Result == 0)
        {
            HRLogicGiftPack.GetInstance().SetArmyDupli(2);
            InitData();
        }
    }
    //接受这个消息
    void ReturnAddRank(Notification ev)
    {
        ResultData data = (ResultData)ev.data;
        if (data.Result == 0)
        {
            // Clears the pending invitations once the join has succeeded, then switches to mode 2.
            HRLogicGiftPack.GetInstance().ClearInvitedDataList();
            HRLogicGiftPack.GetInstance().SetArmyDupli(2);
            InitData();
        }
    }
    //接受这个消息
    void ReturnDimiss(Notification ev)
    {
        ResultData data = (ResultData)ev.data;
        if (data.Result == 0)
        {
            // Dismissing the team sets mode 1, which leads back to the browse list.
            HRLogicGiftPack.GetInstance().SetArmyDupli(1);
            InitData();
        }
    }
    //接受这个消息
    void ReturnGreatRankUpadata(Notification ev)
    {
        ResultData data = (ResultData)ev.data;
        if (data.Result == 0)
        {
            // Only redraws; the mode value stays as it is.
            InitData();
        }
    }
    //接受这个消息
    void ReturnAddRankUpadata(Notification ev)
    {
        ResultData data = (ResultData)ev.data;
        if (data.Result == 0)
        {
            // Decides the mode from GetTrooRank(): 0 sets mode 1, any other value sets mode 2.
            // ReturnDisRank and ReturnOutRankdata use the same rule.
            if (HRLogicGiftPack.GetInstance().GetTrooRank() == 0)
            {
                HRLogicGiftPack.GetInstance().SetArmyDupli(1);
                InitData();
            }
            else
            {
                HRLogicGiftPack.GetInstance().SetArmyDupli(2);
                InitData();
            }
        }
    }
    //接受这个消息
    void ReturnGoAway(Notification ev)
    {
        ResultData data = (ResultData)ev.data;
        if (data.Result == 0)
        {
            HRLogicGiftPack.GetInstance().SetArmyDupli(1);
            InitData();
        }
    }
    //接受这个消息
    void ReturnDisRank(Notification ev)
    {
        ResultData data = (ResultData)ev.data;
        if (data.Result == 0)
        {
            if (HRLogicGiftPack.GetInstance().GetTrooRank() == 0)
            {
                HRLogicGiftPack.GetInstance().SetArmyDupli(1);
                InitData();
            }
            else
            {
                HRLogicGiftPack.GetInstance().SetArmyDupli(2);
                InitData();
            }
        }
    }
    //接受这个消息
    void ReturnOutRankdata(Notification ev)
    {
        ResultData data = (ResultData)ev.data;
        if (data.Result == 0)
        {
            if (HRLogicGiftPack.GetInstance().GetTrooRank() == 0)
            {
                HRLogicGiftPack.GetInstance().SetArmyDupli(1);
                InitData();
            }
            else
            {
                HRLogicGiftPack.GetInstance().SetArmyDupli(2);
                InitData();
            }
        }
    }
    //接受这个消息
    void ReturnKiceRankdata(Notification ev)
    {
        ResultData data = (ResultData)ev.data;
        if (data.Result == 0)
        {
            // Sets mode 1 and redraws.
            HRLogicGiftPack.GetInstance().SetArmyDupli(1);
            InitData();
        }
    }
    //加载通过服务器获取的数据
    private void InitData()
    {
        // The header and footer widgets are looked up again on each call instead of being cached.
        UILabel mLabelArmudupName = PublicFunction.GetComponentByLocalPath<UILabel>(gameObject, "Paneltroops/PanelBack/AchorTop/LabelName");
        UILabel mLabelSiverNum = PublicFunction.GetComponentByLocalPath<UILabel>(gameObject, "Paneltroops/PanelBack/AchorTop/LabelSiver");
        UISprite mSpriteIcon = PublicFunction.GetComponentByLocalPath<UISprite>(gameObject, "Paneltroops/PanelBack/AchorTop/SpriteIcon");
        mSpriteCheck = PublicFunction.GetComponentByLocalPath<UISprite>(gameObject, "Paneltroops/PanelBack/SpriteCheck");
        UISprite mSpriteIconQulity = PublicFunction.GetComponentByLocalPath<UISprite>(gameObject, "Paneltroops/PanelBack/AchorTop/SpriteIcon/SpriteIconQulity");
        UILabel mLabelRoleName = PublicFunction.GetComponentByLocalPath<UILabel>(gameObject, "Paneltroops/PanelBack/AchorTopRole/LabelRoleName");
        UILabel mLabelNoTrooTips = PublicFunction.GetComponentByLocalPath<UILabel>(gameObject, "Paneltroops/PanelBack/LabelTips");
        UILabel mLable = PublicFunction.GetComponentByLocalPath<UILabel>(gameObject, "Paneltroops/PanelBack/AchorButton/BtnDismiss/Label");
        mLabelArmudupName.text = mIconName;
        mLabelSiverNum.text = mSiverNum.ToString();
        // The tip is hidden first. It becomes visible only when the troop list is empty and
        // mPanelShow exists, whichever mode is chosen below.
        mLabelNoTrooTips.enabled = false;
        HRSceneManager.GetInstance().SetPublicIconImage(mIconID, mSpriteIcon, mIconID, mSpriteIconQulity, 4, true);
        List<ArmyCorpDuplicateData> mTroopList = HRLogicGiftPack.GetInstance().GetTroopList();
        if (mTroopList.Count == 0 && mPanelShow)
        {
            mLabelNoTrooTips.enabled = true;
        }
        else
        {
            mLabelNoTrooTips.enabled = false;
        }

        // The local copy shadows the field and is then stored into it, so InitMoveItemDatas reads
        // the same list.
        List<ArmyCorpDuplicateData> mRankList = HRLogicGiftPack.GetInstance().GetRankList();
        this.mRankList = mRankList;
        // When GetArmyNum() returns 1 the browse list is shown; any other value shows the team
        // roster.
        if (HRLogicGiftPack.GetInstance().GetArmyNum() == 1)
        {
            mBtnEnter.SetActive(true);
            mBtnClose.SetActive(true);
            Anchor.SetActive(false);
            mPanelShow.SetActive(true);
            mPanelMove.SetActive(false);
            mAchorTopRole.SetActive(false);
            PUIWrapContent mPUIWrapContent = mItems.GetComponent<PUIWrapContent>();
            // The wrap content is told to draw rows 0 to Count-1 of the troop list through
            // InitItemDatas. Reset(false) rebuilds the visible rows.
            mPUIWrapContent.first = 0;
            mPUIWrapContent.maxNum = mTroopList.Count;
            mPUIWrapContent.updateItemCallback = InitItemDatas;
            mPUIWrapContent.clickCallback = DealClickUIButton;
            mPUIWrapContent.Reset(false);
        }
        else
        {
            // The leader's name goes into the header. If there are several leader rows the last
            // one wins, and if there is none the label keeps its earlier text.
            for (int i = 0; i < mRankList.Count; i++)
            {
                if (mRankList[i].Isleader == 1)
                {
                    mLabelRoleName.text = mRankList[i].RankName;
                }
            }
            mBtnEnter.SetActive(false);
            mBtnClose.SetActive(false);
            Anchor.SetActive(true);
            mPanelShow.SetActive(false);
            mPanelMove.SetActive(true);
            mAchorTopRole.SetActive(true);
            // Becomes true only when some leader row was created by the main role, meaning the
            // local player leads the team.
            bool mFlag = false;
            for (int i = 0; i < mRankList.Count; i++)
            {
                if (mRankList[i].Isleader == 1 && mRankList[i].RoleCreatID == HRLogicRole.GetInstance().GetMainRoleData().RoleId)
                {
                    mFlag = true;
                }
            }
           
            if (mFlag)
            {
                // The same BtnDismiss shows text 9 for the leader and text 21 for the other
                // members. DealClickUIButton uses the same leader test to choose between
                // dismissing the team and leaving it.
                mLable.text = PLocalization.Localize("UIArmyCorpDuplicate9");
            }
            else
            {
                mLable.text = PLocalization.Localize("UIArmyCorpDuplicate21");
            }

            LogManager.Log(this, "armyrank == " + mRankList.Count);
            PUIWrapContent step1 = mMoveItems.GetComponent<PUIWrapContent>();
			// Stored so that ReturnChangeSequence can refresh this list later.
			mWrapRank = step1;
            step1.first = 0;
            step1.maxNum = mRankList.Count;
            step1.updateItemCallback = InitMoveItemDatas;
            step1.clickCallback = DealClickUIButton;
            step1.Reset(false);
        }
    }
    private void InitItemDatas(GameObject item, int index)
    {
        // The wrap content may pass a null item, which is skipped.
        if (item == null)
        {
            return;
        }
        UILabel mLabelRank = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelRankName");
        UILabel mLabelDumName = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelArmyCorpDuplicate");
        UILabel mLabelPeopleNum = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelPeoPle");
        UILabel mLabelPlayName = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelPeoPleName");
        UISprite mSpriteItem = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "SpriteIcon");
        UISprite mSpriteQulity = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "SpriteIcon/SpriteIconQulity");
        // The troop list is fetched again for each row. index has to stay below its Count, which
        // the maxNum set in InitData ensures.
        List<ArmyCorpDuplicateData> mTroopList = HRLogicGiftPack.GetInstance().GetTroopList();
        // The config row for mDulipID provides AllRankNum, the team capacity.
        ArmyCorpDuplicateData mDuplidata = HRXmlVip.GetInstance().GetArmyCorpDuplicatedataForid(mDulipID);
        mLabelRank.text = mTroopList[index].RankName;
        mLabelDumName.text = mTroopList[index].RankDuplicaName;
        // Shows members against capacity. With RankNum 3 and AllRankNum 5 the label ends in "3/5".
        mLabelPeopleNum.text = PLocalization.Localize("UIArmyCorpDuplicate14") + mTroopList[index].RankNum + "/" + mDuplidata.AllRankNum;
        mLabelPlayName.text = PLocalization.Localize("UIArmyCorpDuplicate13").Replace("{0}", mTroopList[index].RankName);
        // Sex 1 selects the Boy head; any other value selects Girl.
        if (mTroopList[index].Sex != 1)
        {
            HRLogicFriend.GetInstance().SetHeadSprite(mSpriteQulity, ROLESEXTYPE.Girl);
        }
        else
        {
            HRLogicFriend.GetInstance().SetHeadSprite(mSpriteQulity, ROLESEXTYPE.Boy);
        }
    }
    //加载通过服务器获取的数据
    private void InitMoveItemDatas(GameObject item, int index)
    {
        if (item == null)
        {
            return;
        }
        UILabel mLabelRank = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelRankName");
        UILabel mLabelDumName = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelArmyCorpDuplicate");
        UILabel mLabelPeopleNum = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelPeoPle");
        UILabel mLabelLevel = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "LabelRoleLevel");
        UILabel mLabelBtn = PublicFunction.GetComponentByLocalPath<UILabel>(item.gameObject, "BtnBegin/Label");
        GameObject mBtnBegin = PublicFunction.GetComponentByLocalPath<PUIImageButton>(item.gameObject, "BtnBegin").gameObject;
        GameObject mBtnShot = PublicFunction.GetComponentByLocalPath<PUIImageButton>(item.gameObject, "BtnShot").gameObject;
        UISprite mSpriteItem = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "SpriteIcon");
        UISprite mSpriteQulity = PublicFunction.GetComponentByLocalPath<UISprite>(item.gameObject, "SpriteIcon/SpriteIconQulity");
        // The row created by the local player gets button text 17 and a clickable BtnBegin. A
        // leader row shows BtnBegin; a non-leader row shows BtnShot.
        if (mRankList[index].RoleCreatID == HRLogicRole.GetInstance().GetMainRoleData().RoleId)
        {
            mLabelBtn.text = PLocalization.Localize("UIArmyCorpDuplicate17");
            mBtnBegin.GetComponent<BoxCollider>().enabled = true;
            if (mRankList[index].Isleader == 1)
            {
                mBtnBegin.SetActive(true);
                mBtnShot.SetActive(false);
            }
            else
            {
                mBtnBegin.SetActive(false);
                mBtnShot.SetActive(true);
            }
        }
        else
        {
            // Rows of other players get text 31 with BtnBegin's collider disabled, so the begin
            // button can be seen on a leader row but not pressed. BtnShot is hidden on these rows.
            mLabelBtn.text = PLocalization.Localize("UIArmyCorpDuplicate31");
            mBtnBegin.GetComponent<BoxCollider>().enabled = false;
            if (mRankList[index].Isleader == 1)
            {
                mBtnBegin.SetActive(true);
                mBtnShot.SetActive(false);
            }
            else
            {
                mBtnBegin.SetActive(false);
                mBtnShot.SetActive(false);
            }
        }
        ArmyCorpDuplicateData pData = HRXmlVip.GetInstance().GetArmyCorpDuplicatedataForid(mDulipID);
        // Auto-start fires from inside row rendering when the row's RankNum equals the configured
        // maximum, once: the toggle and its check mark are turned off with the request.
        if (mRankList[index].RankNum == pData.AllRankNum && mChckBol)
        {
            mChckBol = false;
            mSpriteCheck.enabled = false;
            // The combat request uses this row's Rankid, so the request goes out for the team
            // whose row was drawn while the team was full.
            HRLogicCombat.GetInstance().SendCombatPeopleBegin(mDulipID, mRankList[index].Rankid, COMBATTYPE.PVEPeople, string.Empty);
        }
        mLabelRank.text = mRankList[index].RankName;
        mLabelDumName.text = mRankList[index].RankDuplicaName;
        // The people label on roster rows shows CombatNum, while browse rows show members against
        // capacity.
        mLabelPeopleNum.text = mRankList[index].CombatNum.ToString();
        mLabelLevel.text = PLocalization.Localize("UIPublicStringLevelText").Replace("{0}", mRankList[index].RoleLevel.ToString());
        if (mRankList[index].Sex != 1)
        {
            HRLogicFriend.GetInstance().SetHeadSprite(mSpriteQulity, ROLESEXTYPE.Girl);
        }
        else
        {
            HRLogicFriend.GetInstance().SetHeadSprite(mSpriteQulity, ROLESEXTYPE.Boy);
        }
    }
    //按钮点击事件
    private void DealClickUIButton(GameObject clickBtn)
    {
		if (DebugLogSwitch)
        {
			Debug.Log("Click="+clickBtn.name);
        }
        //战斗开始
        if (clickBtn.name.Equals("BtnBegin"))
        {
            int mIndex = 0;
            // The parent object's name is parsed as the row index. A name that is not an integer
            // leaves 0, so the first row is used.
            int.TryParse(clickBtn.transform.parent.name, out mIndex);
            //发送
            List<ArmyCorpDuplicateData> mRankList = HRLogicGiftPack.GetInstance().GetRankList();
            HRLogicCombat.GetInstance().SendCombatPeopleBegin(mDulipID, mRankList[mIndex].Rankid, COMBATTYPE.PVEPeople,string.Empty);
        }
        //军团副本接口
        else if (clickBtn.name.Equals("BtnEnter"))
        {
            //发送创建军团副本消息
            if (HRLogicGiftPack.GetInstance().GetHelpNum() == 0)
            {
                // Creating a team is refused with text 51 when GetHelpNum() is 0. After that a
                // GetArmyCorpDuplicateNum() of 0 is refused with text 62.
                HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIArmyCorpDuplicate51"));
            }
            else if (HRLogicGiftPack.GetInstance().GetArmyCorpDuplicateNum() == 0)
            {
                HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIArmyCorpDuplicate62"));
            }
            else
            {
                int mIndex = 0;
                int.TryParse(clickBtn.transform.parent.name, out mIndex);
                List<ArmyCorpDuplicateData> mTroopList = HRLogicGiftPack.GetInstance().GetTroopList();
                // Sends the player's own army corp id and the duplicate id. A Result 0 reply
                // arrives in ReturnCreatRank, which switches to mode 2 and redraws.
                HRLogicGiftPack.GetInstance().SendCreatRank("ReturnCreatRank", HRLogicArmyCorp.GetInstance().GetSelfArmyCorpData().Id, mDulipID);
            }

        }
        //返回军团界面
        else if (clickBtn.name.Equals("BtnClose"))
        {
            // Opens the army corp main scene.
            HRSceneArmyCorpMainScene mScene = (HRSceneArmyCorpMainScene)HRLogicMainUI.GetInstance()
                                                                                         .MainShowScene(typeof(HRSceneArmyCorpMainScene),
                                                                                                        PANELTYPE.PanelScene,
                                                                                                        true);
            // InitPublicSceneData is called only when the scene came back and has finished
            // loading.
            if (mScene != null && mScene.GetLoadOverFlag())
            {
                mScene.InitPublicSceneData();
            }
        }
        //组队
        else if (clickBtn.name.Equals("BtnAdd"))
        {
            //发送创建军团副本消息
            if (HRLogicGiftPack.GetInstance().GetHelpNum() == 0)
            {
                // Joining uses the same two checks as BtnEnter, but shows text 61 instead of 51
                // when GetHelpNum() is 0.
                HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIArmyCorpDuplicate61"));
            }
            else if (HRLogicGiftPack.GetInstance().GetArmyCorpDuplicateNum() == 0)
            {
                HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIArmyCorpDuplicate62"));
            }
            else
            {
                int mIndex = 0;
                int.TryParse(clickBtn.transform.parent.name, out mIndex);
                List<ArmyCorpDuplicateData> mTroopList = HRLogicGiftPack.GetInstance().GetTroopList();
                ArmyCorpDuplicateData mDuplidata = HRXmlVip.GetInstance().GetArmyCorpDuplicatedataForid(mDulipID);
                // The team counts as full when capacity is at or below its member count. With
                // AllRankNum 5 and RankNum 5 the warning shows and no join request is sent.
                if (mDuplidata.AllRankNum <= mTroopList[mIndex].RankNum)
                {
                    HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIArmyCorpDuplicate37"));
                }
                else
                {
                    // The join reply goes to ReturnAddRank, which clears the invitations and
                    // switches to mode 2.
                    HRLogicGiftPack.GetInstance()
                                   .SendAddRank("ReturnAddRank",
                                                HRLogicArmyCorp.GetInstance().GetSelfArmyCorpData().Id,
                                                mTroopList[mIndex].Rankid, mDulipID);
                }


            }
        }
        //踢人
        else if (clickBtn.name.Equals("BtnShot"))
        {
            int mIndex = 0;
            int.TryParse(clickBtn.transform.parent.name, out mIndex);
            List<ArmyCorpDuplicateData> mRankList = HRLogicGiftPack.GetInstance().GetRankList();
            // Kicks the member on the clicked row, identified by its Rankid and RoleID, and the
            // reply goes to ReturnKiceOut.
            HRLogicGiftPack.GetInstance().SendKickedout("ReturnKiceOut", mRankList[mIndex].Rankid, mRankList[mIndex].RoleID,mDulipID);
        }
        //队长解散队伍及队员离开
        else if (clickBtn.name.Equals("BtnDismiss"))
        {
            // The leader test is the same one used in InitData.
            List<ArmyCorpDuplicateData> mRankList = HRLogicGiftPack.GetInstance().GetRankList();
            bool mFlag = false;
            for (int i = 0; i < mRankList.Count; i++)
            {
                if (mRankList[i].Isleader == 1 && mRankList[i].RoleCreatID == HRLogicRole.GetInstance().GetMainRoleData().RoleId)
                {
                    mFlag = true;

                }
            }
            if (mFlag)
            {
                // Both branches take the team id from the first roster row, so the roster must
                // hold at least one entry. The leader dismisses the team; anyone else leaves it.
                HRLogicGiftPack.GetInstance().SendDissMiss("ReturnDimiss", mRankList[0].Rankid, mDulipID);
            }
            else
            {
                HRLogicGiftPack.GetInstance().SendGoaway("ReturnGoAway", mRankList[0].Rankid, mDulipID);
            }
        }
        //查看通关奖励
        else if (clickBtn.name.Equals("BtnLook"))
        {
            // Each configured reward id becomes one reward entry whose fields depend on the type
            // returned by GetTipsTypeforID.
            List<ArmyCorpDuplicateData> mList = HRXmlVip.GetInstance().GetReward(mDulipID);
            List<PublicRewardData> gifList = new List<PublicRewardData>();
            gifList.Clear();
            for (int i = 0; i < mList.Count; i++)
            {
                PublicRewardData data = new PublicRewardData();

                TIPSTYPE type = HRLogicTips.GetInstance().GetTipsTypeforID(mList[i].proprsID);
                // Equipment and Treasure both read the equipment table. Types other than the four
                // listed keep the default name, level and image, but still get Id and Num.
                if (type == TIPSTYPE.Equipment)
                {
                    EquipmentData equipmentData = HRXmlEquipment.GetInstance().GetEquipmentDataforID(mList[i].proprsID);
                    int imageid = equipmentData.IconID;
                    data.Level = equipmentData.Quality;
                    data.ImageId = imageid;
                    data.Name = equipmentData.EquipName;

                }
                else if (type == TIPSTYPE.Generals)
                {
                    MilitaryGeneralData mGeneraldata = HRXmlMilitaryGeneral.GetInstance().GetGeneralDataForID(mList[i].proprsID);
                    int imageid = mGeneraldata.IconImageID;
                    data.Name = mGeneraldata.Name;
                    data.Level = mGeneraldata.Quality;
                    data.ImageId = imageid;

                }
                else if (type == TIPSTYPE.Props)
                {
                    PropsData propsdata = HRXmlProps.GetInstance().GetPropsDataForID(mList[i].proprsID);
                    // A prop's image id comes from GetPropsImageIDForID using its ItemID, not from
                    // the props record.
                    int imageid = HRLogicTips.GetInstance().GetPropsImageIDForID(propsdata.ItemID,2);
                    data.Level = propsdata.Quality;
                    data.ImageId = imageid;

                    data.Name = propsdata.Name;

                }
                else if (type == TIPSTYPE.Treasure)
                {
                    EquipmentData equipmentData = HRXmlEquipment.GetInstance().GetEquipmentDataforID(mList[i].proprsID);
                    int imageid = equipmentData.IconID;
                    data.Name = equipmentData.EquipName;
                    data.Level = equipmentData.Quality;
                    data.ImageId = imageid;
                }

                data.Id = mList[i].proprsID;
                // Every reward entry is shown with a count of 1.
                data.Num = 1;
                gifList.Add(data);

            }
            // The reward list and the duplicate id are passed to the gift scene after it has been
            // shown.
            GTScene mScenes = GTSceneManager.GetInstance().ShowScene(typeof(HRSceneArmyGift), PANELTYPE.PanelBoxNoEffect);
            HRSceneArmyGift mBoxs = mScenes.GetComponent<HRSceneArmyGift>();
            mBoxs.mList = gifList;
            mBoxs.mListBool = mDulipID;
        }
        //邀请朋友
        else if (clickBtn.name.Equals("BtnInvite"))
        {
            // Only the team leader may open the invite panel; anyone else sees text 36.
            List<ArmyCorpDuplicateData> mRankList = HRLogicGiftPack.GetInstance().GetRankList();
            bool mFlag = false;
            for (int i = 0; i < mRankList.Count; i++)
            {
                if (mRankList[i].Isleader == 1 && mRankList[i].RoleCreatID == HRLogicRole.GetInstance().GetMainRoleData().RoleId)
                {
                    mFlag = true;

                }
            }
            if (mFlag)
            {
                HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneInvitedPlayers), PANELTYPE.PanelBox, false);
            }
            else
            {
                HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIArmyCorpDuplicate36"));
            }
        }
        //队伍次序调整及踢出队伍
        else if (clickBtn.name.Equals("BtnOut"))
        {
            // Only the team leader may open the panel for reordering and removing members; anyone
            // else sees text 35.
            List<ArmyCorpDuplicateData> mRankList = HRLogicGiftPack.GetInstance().GetRankList();
            bool mFlag = false;
            for (int i = 0; i < mRankList.Count; i++)
            {
                if (mRankList[i].Isleader == 1 && mRankList[i].RoleCreatID == HRLogicRole.GetInstance().GetMainRoleData().RoleId)
                {
                    mFlag = true;

                }
            }
            if (mFlag)
            {
                HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneSequencePlayers), PANELTYPE.PanelBox, false);
            }
            else
            {
                HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UIArmyCorpDuplicate35"));
            }
        }
        //未开启检查按钮//连续战斗开始
        else if (clickBtn.name.Equals("BtnCharts"))
        {
            // Searches all children, including inactive ones, for SpriteCheck and keeps the last
            // match, which replaces the sprite InitData cached.
            foreach (Transform mTransform in GetComponentsInChildren<Transform>(true))
            {
                if (mTransform.name == "SpriteCheck")
                {
                    mSpriteCheck = mTransform.GetComponent<UISprite>();
                }

            }
            // Flips the auto-start toggle and shows its check mark only while it is on.
            // InitMoveItemDatas reads the toggle the next time it draws a full team row.
            if (!mChckBol)
            {
                mChckBol = true;
                mSpriteCheck.enabled = true;
            }
            else
            {
                mChckBol = false;
                mSpriteCheck.enabled = false;
            }
        }
    }


}
