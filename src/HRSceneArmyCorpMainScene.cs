/// <summary>
/// 军团主界面
/// </summary>
public class HRSceneArmyCorpMainScene : GTScene {
	/// <summary>
	/// Army corps main scene: marks message loading done without sending a request, then on scene
	/// data init turns on the shared chat, mail and bottom bars through HRLogicMainUI, hides the
	/// black sprite, sets the localized title and shows the public scene.
	/// </summary>
	protected override void OnInitMsgData(){
		base.OnInitMsgData();
		SetMsgOverFlag(true);
	}
	protected override void OnInitSceneData(){
		base.OnInitSceneData();
		InitPublicSceneData();
	}
	/// <summary>
	/// 设置公用主界面：显示聊天、邮件和底部按钮
	/// </summary>
	public void InitPublicSceneData(){
		HRLogicMainUI.GetInstance().SetHomeChatSceneState(true);
		HRLogicMainUI.GetInstance().SetHomeMailSceneState(true);
		HRLogicMainUI.GetInstance().SetBottomBtnState(true);
		HRLogicMainUI.GetInstance().SetSpriteBlackState(false);
		HRLogicMainUI.GetInstance().SetTopTitleState(ZalveFen.PLocalization.Localize("UIArmyCorpTitle"));
		HRLogicMainUI.GetInstance().ShowPublicScene();
	}
}
