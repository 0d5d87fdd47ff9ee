/*
 * Shows the account-and-password login panel, fills it from HRLogicLogin and runs the login flow
 * from it. A click on BtnLogin sends the login request. On success, its reply starts a server-list
 * request. A successful server-list reply refreshes the login main scene, then opens
 * HRSceneLoginMain, or closes this panel if that scene already exists. The waiting overlay is
 * shown when the login request is accepted and hidden when either reply ends the flow.
 */
using UnityEngine;
using ZalveFen;
/// <summary>
/// Scene类
/// 输入账号密码界面
/// </summary>
public class HRSceneLoginSetAccount : GTScene {
	/// <summary>
	/// Both pairs are found on the same two child objects, InputAccount and InputPassword: the
	/// PInputLanguage pair is only reset, the UIInput pair is read and written.
	/// </summary>
	private PInputLanguage mPInputLanguageAccount; 
	private PInputLanguage mPInputLanguagePassword;
	private UIInput mInputAccount;
	private UIInput mInputPassword;


    /// <summary>
    /// 构造函数
    /// </summary>
	public HRSceneLoginSetAccount():base(){

	}
	/// <summary>
	/// 开始函数
	/// </summary>
	protected override void OnStart(){
		base.OnStart();
	}
	protected override void OnOnDestroy(){
		base.OnOnDestroy ();
  		// Stops coroutines started on this scene so none keeps running after it is destroyed.
  		StopAllCoroutines();
	}
	/// <summary>
	/// 更新函数调用
	/// </summary>
	protected override void OnUpdate(){
		base.OnUpdate();
	}
	protected override void OnLateUpdate(){
		base.OnLateUpdate();
	}
	protected override void OnSecondUpdate(){
		base.OnSecondUpdate();
	}
	protected override void OnClickUIButton(GameObject click){
		base.OnClickUIButton(click);
		DealClickUIButton(click);
	}
	/// <summary>
    /// 当数据刷新时调用
	/// 所有UI数据刷新都写在这里
	/// </summary>
	protected override void OnRefreshData(){
		base.OnRefreshData ();
	}

	/// <summary>
	/// 初始化场景的Prefab名称和路径
	/// </summary>
	protected override void OnInitScenePath(){
		base.OnInitScenePath();
		SetScenePath("UI/Login/PanelSetAccount.prefab");
	}
	
	/// <summary>
    /// 初始化消息数据
	/// </summary>
	protected override void OnInitMsgData(){
		base.OnInitMsgData();
		// Both reply handlers are registered before SetMsgOverFlag(true) marks message setup as
		// done.
		RegisterMessage();
		SetMsgOverFlag(true);
	}
	/// <summary>
	/// 填充数据初始化场景
	/// </summary>
	protected override void OnInitSceneData(){
		base.OnInitSceneData();
		if(mUI != null){InitData(mUI);}
		// Every BoxCollider under the panel, inactive ones included, gets ClickUIButton, so clicks
		// reach DealClickUIButton keyed by the clicked object's name.
		foreach(BoxCollider box in mUI.GetComponentsInChildren<BoxCollider>(true)){UIEventListener.Get(box.gameObject).onClick = ClickUIButton;}
	}
	
	private void RegisterMessage(){
		NotificationCenter.DefaultCenter().AddObserver (this, "ReturnSceneLoginSetAccountLoginAccountBack");
		NotificationCenter.DefaultCenter().AddObserver (this, "ReturnSceneLoginSetAccountGetServerListBack");
	}
    /// <summary>
    /// 初始化ui数据
    /// </summary>
    /// <param name="ui"></param>
	void InitData(GameObject ui){ 
		if (ui != null) {
			//处理控件数据初始化
			mPInputLanguageAccount = PublicFunction.GetComponentByLocalPath<PInputLanguage>(ui,"InputAccount");
			mPInputLanguagePassword = PublicFunction.GetComponentByLocalPath<PInputLanguage>(ui,"InputPassword");
			mInputAccount = PublicFunction.GetComponentByLocalPath<UIInput>(ui,"InputAccount");
			mInputPassword = PublicFunction.GetComponentByLocalPath<UIInput>(ui,"InputPassword");
			
			// Before any successful account login, the close and modify-password buttons are
			// hidden, and register and login are moved to x = -120 and x = 120, keeping their y
			// and z.
			if(!HRLogicLogin.GetInstance().GetAccountLoginSuccessFlag()){
				PUIImageButton imageBtnModidyPassword = PublicFunction.GetComponentByLocalPath<PUIImageButton>(ui,"BtnModifyPassword");
				if(imageBtnModidyPassword != null){imageBtnModidyPassword.gameObject.SetActive(false);}
				
				PUIImageButton imageBtnClose = PublicFunction.GetComponentByLocalPath<PUIImageButton>(ui,"BtnClose");
				if(imageBtnClose != null){imageBtnClose.gameObject.SetActive(false);}
				
				PUIImageButton imageBtnRegester = PublicFunction.GetComponentByLocalPath<PUIImageButton>(ui,"BtnRegester");
				if(imageBtnRegester != null){imageBtnRegester.transform.localPosition = new Vector3(-120,imageBtnRegester.transform.localPosition.y,imageBtnRegester.transform.localPosition.z);}
				
				PUIImageButton imageBtnLogin = PublicFunction.GetComponentByLocalPath<PUIImageButton>(ui,"BtnLogin");
				if(imageBtnLogin != null){imageBtnLogin.transform.localPosition = new Vector3(120,imageBtnLogin.transform.localPosition.y,imageBtnLogin.transform.localPosition.z);}
				
				string account = HRLogicLogin.GetInstance().GetCurrentAccount();
				if(!string.IsNullOrEmpty(account)){
					mInputAccount.value = account;
				}
			}else{
				// After a successful login, both the stored account and the stored password are
				// written into the fields.
				mInputAccount.value = HRLogicLogin.GetInstance().GetCurrentAccount();
				string cryptedPassword = HRLogicLogin.GetInstance().GetCurrentPassword();
				if(!string.IsNullOrEmpty(cryptedPassword)){
					mInputPassword.value = cryptedPassword;
				}
			}
			
			// In NGUI a characterLimit of 0 means no length limit on the account field.
			if(HRServerManager.GetInstance().mModifyIP){
				mInputAccount.characterLimit = 0;
			}
		}
	}

    /// <summary>
    /// 处理所有的控件点击
    /// </summary>
    /// <param name="click"></param>
	void DealClickUIButton(GameObject click){
		if(DebugLogSwitch){Debug.Log("Click="+click.name);}
		// Buttons are told apart only by GameObject name, so renaming one in the prefab stops its
		// handling here.
		if(click.name.Equals("BtnClose")){
			// Closing works only once an account login has succeeded, matching the close button
			// hidden in InitData.
			if(HRLogicLogin.GetInstance().GetAccountLoginSuccessFlag()){
				GTSceneManager.GetInstance().DestoryScene(this);
			}
		}else if(click.name.Equals("BtnLogin")){
			
			if(mInputAccount != null && mInputPassword != null){
				// The overlay is shown only when SendAccountLogin returns true; on false nothing
				// else happens here.
				bool flag = HRLogicLogin.GetInstance().SendAccountLogin(mInputAccount.value,mInputPassword.value,"ReturnSceneLoginSetAccountLoginAccountBack");
				if(flag){
					HRSceneManager.GetInstance().ShowWaitingScene(true);
				}
			}
		}else if(click.name.Equals("BtnModifyPassword")){
				GTSceneManager.GetInstance().ShowScene(typeof(HRSceneLoginModifyPassword),this,PANELTYPE.PanelBox);
		}else if(click.name.Equals("BtnRegester")){
			GTSceneManager.GetInstance().ShowScene(typeof(HRSceneLoginRegesterAccount),this,PANELTYPE.PanelBox);
		}else if(click.name.Equals("BtnClear")){
			if(mPInputLanguageAccount != null){mPInputLanguageAccount.ResetInput();}
			if(mPInputLanguagePassword != null){mPInputLanguagePassword.ResetInput();}
		}
	}
	
	private void ReturnSceneLoginSetAccountLoginAccountBack(Notification ev){
		ResultData resultData = (ResultData)(ev.data);
		// A null or failed login result hides the overlay and ends the flow; on success the
		// overlay stays up while the server list is fetched.
		if(resultData != null && resultData.Result == 0){
			HRLogicLogin.GetInstance().SendGetServerListAllData("ReturnSceneLoginSetAccountGetServerListBack");
		}else{
			HRSceneManager.GetInstance().ShowWaitingScene(false);
		}
	}
	private void ReturnSceneLoginSetAccountGetServerListBack(Notification ev){
		// Hidden first, so the overlay goes away on any server-list reply, even a failed or null
		// one.
		HRSceneManager.GetInstance().ShowWaitingScene(false);
		ResultData resultData = (ResultData)(ev.data);
		if(resultData != null ){
			if(resultData.Result == 0){
				NotificationCenter.DefaultCenter().PostNotification(this,"RefreshSceneLoginMainData");
				//切换登陆场景
				GTScene scene = GTSceneManager.GetInstance().GetGTSceneByType(typeof(HRSceneLoginMain));
				// If no HRSceneLoginMain exists it is opened and this panel stays; otherwise this
				// panel is destroyed, leaving the existing one.
				if(scene == null){
					GTSceneManager.GetInstance().ShowScene(typeof(HRSceneLoginMain),this,PANELTYPE.PanelBox);
				}else{
					GTSceneManager.GetInstance().DestoryScene(this);
				}
			}
		}
	}
}
