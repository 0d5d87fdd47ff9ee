/*
 * Shared main UI panel: loads its prefab, listens for badge notifications, asks HRLogicMainUI to
 * reapply its stored state on scene data init, and shows the mail badge when HRLogicMail's sign is
 * 0. Badge notifications before the scene has loaded are ignored.
 */
using UnityEngine;
using PublicClass;
/// <summary>
/// 公用主界面：聊天、邮件按钮（新邮件角标）、底部按钮、标题等，状态由HRLogicMainUI保存
/// </summary>
public class HRScenePublicMainUI : GTScene {
	protected override void OnInitScenePath(){
		base.OnInitScenePath();
		SetScenePath("UI/Public/PanelMainUI.prefab");
	}
	protected override void OnInitMsgData(){
		base.OnInitMsgData();
		// NotificationCenter calls the same-named private method below by reflection.
		NotificationCenter.DefaultCenter().AddObserver(this, "ReturnAutoMainuiSuperscript");
		SetMsgOverFlag(true);
	}
	protected override void OnInitSceneData(){
		base.OnInitSceneData();
		HRLogicMainUI.GetInstance().RefreshPublicScene();
		RefreshMailSign();
	}
	private void ReturnAutoMainuiSuperscript(Notification ev){
		if(GetLoadOverFlag() && (MAINUISUPERSCRIPT)ev.data == MAINUISUPERSCRIPT.MAIL){
			RefreshMailSign();
		}
	}
	/// <summary>
	/// 邮件标志为0（有新邮件）时显示角标
	/// </summary>
	private void RefreshMailSign(){
		PublicFunction.GetComponentByLocalPath<Transform>(mUI, "BtnMail/SpriteBadge").gameObject.SetActive(HRLogicMail.GetInstance().MailSignType == 0);
	}
}
