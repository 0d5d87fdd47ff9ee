/*
 * Shows a small army tips popup. It loads the PaneArmyTips prefab, registers its messages and
 * marks message loading as done at once, without sending any request. Every active collider gets a
 * click listener. BtnClose destroys the popup, and BtnGetTask opens the troops screen.
 */
using UnityEngine;
using System;
using ZalveFen;
using PublicClass;
public class HRScenesArmyTips : GTScene
{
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
        DealClickUIButton(click);
    }

    protected override void OnRefreshData()
    {
        base.OnRefreshData();
    }

    protected override void OnInitScenePath()
    {
        base.OnInitScenePath();
        // Loads this popup's layout from the ArmyCorpDuplicate UI folder.
        SetScenePath("UI/ArmyCorpDuplicate/PaneArmyTips.prefab");
    }

    protected override void OnInitMsgData()
    {
        base.OnInitMsgData();
        RegisterMessage();
        // The flag is set right after registering, so opening the popup does not wait for any
        // server reply.
        SetMsgOverFlag(true);


    }

    protected override void OnInitSceneData()
    {
        base.OnInitSceneData();


        InitXmlData(mUI);
        if (mUI != null)
        {
            // Without the true argument only colliders on active objects are returned, so buttons
            // that start hidden get no listener.
            BoxCollider[] mArray = mUI.GetComponentsInChildren<BoxCollider>();
            foreach (BoxCollider mCollier in mArray)
            {
                UIEventListener Listener = UIEventListener.Get(mCollier.gameObject);
                Listener.onClick = ClickUIButton;
            }
        }

    }
    //注册这个消息
    void RegisterMessage()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnUnchartedTreasureInit");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnDig");
        NotificationCenter.DefaultCenter().AddObserver(this, "ReturnGiftShow");
    }
    //接受这个消息
    void ReturnUnchartedTreasureInit(Notification ev)
    {
        SetMsgOverFlag(true);

    }
    private void DealClickUIButton(GameObject click)
    {
        if (DebugLogSwitch)
        {
            Debug.Log("Click=" + click.name);
        }
        if (click.name.Equals("BtnClose"))
        {
            // Closing removes this popup through the scene manager.
            GTSceneManager.GetInstance().DestoryScene(this);
        }
        else if (click.name.Equals("BtnGetTask"))
        {
            // Opens the troops screen as a box panel.
            HRLogicMainUI.GetInstance().MainShowScene(typeof(HRSceneTroops), PANELTYPE.PanelBoxNoEffect, true);

        }
        else if (click.name.Equals("BtnGiftLook"))
        {

        }

    }
    private void InitXmlData(GameObject ui)
    {

    }
    private void UnchartenInit()
    {
      
    }
}
