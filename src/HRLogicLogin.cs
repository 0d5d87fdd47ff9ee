/*
 * Handles account login and the server list through the notification round trip: each Send stores
 * the caller's return notification name and posts SendPhpMessage naming a fixed Process handler. A
 * successful login sets the success flag, saves account and password to PlayerPrefs and fills the
 * role and army-corp singletons from the reply; the server list reply is decoded into rows keyed
 * by int. Both handlers post the ResultData to the stored return name whether or not Result is 0.
 */
using System.Collections.Generic;
using UnityEngine;
using ZalveFen;
using PublicClass;
/// <summary>
/// 登录逻辑：账号登录、服务器列表
/// </summary>
public class HRLogicLogin : GTLogic {
	private static HRLogicLogin mInstance = null;
	public static HRLogicLogin GetInstance(){
		if(mInstance == null){
			mInstance = InstanceLogic<HRLogicLogin>();
		}
		return mInstance;
	}
	private bool mAccountLoginSuccessFlag = false;							// 账号登录成功标志
	private string mAccount = null;
	private string mPassword = null;
	private string mReturnAccountLoginFunction = null;
	private string mReturnServerListFunction = null;
	private Dictionary<int, Dictionary<string, string>> mServerListData = new Dictionary<int, Dictionary<string, string>>();

	protected override void OnRegesterNotification(){
		base.OnRegesterNotification();
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcessAccountLogin");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcessGetServerListAllData");
	}
	public bool GetAccountLoginSuccessFlag(){
		return mAccountLoginSuccessFlag;
	}
	/// <summary>
	/// 上次登录成功保存的账号
	/// </summary>
	public string GetCurrentAccount(){
		// PlayerPrefs returns an empty string until a login on this device has succeeded.
		return PlayerPrefs.GetString("Account");
	}
	public string GetCurrentPassword(){
		return PlayerPrefs.GetString("Password");
	}
	public Dictionary<int, Dictionary<string, string>> GetServerListAllData(){
		return mServerListData;
	}
	/// <summary>
	/// 账号或密码为空时提示并返回false，不发送
	/// </summary>
	public bool SendAccountLogin(string account, string password, string returnFunction){
		// The check runs before anything is stored, so a rejected call keeps the previous account,
		// password and return name.
		if(string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password)){
			HRSceneManager.GetInstance().AddDisplayWarmingText(PLocalization.Localize("UILoginAccountPasswordEmpty"));
			return false;
		}
		// Held until the reply because only a successful login saves them; with two logins in
		// flight the values of the last one are saved.
		mAccount = account;
		mPassword = password;
		mReturnAccountLoginFunction = returnFunction;
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("a", account);
		dictionary.Add("b", password);
		string jsonData = PublicFunction.TransToJson(dictionary);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", new MessageData(SERVERMESSAGE.G_ACCOUNT_LOGIN, "ProcessAccountLogin", jsonData, false));
		return true;
	}
	private void ProcessAccountLogin(Notification ev){
		ResultData resultData = (ResultData)(ev.data);
		if(resultData.Result == 0){
			// The flag is only ever set to true here and never cleared.
			mAccountLoginSuccessFlag = true;
			PlayerPrefs.SetString("Account", mAccount);
			PlayerPrefs.SetString("Password", mPassword);
			// Save writes the preferences to storage at once, not only on application exit.
			PlayerPrefs.Save();
			Dictionary<string, string> dic = PublicFunction.DecodeJson(resultData.JsonData);
			MainRoleData role = new MainRoleData();
			role.RoleId = PublicFunction.GetLongFromDic(dic, "RoleId");
			role.RoleName = PublicFunction.GetStringFromDic(dic, "RoleName");
			role.Level = PublicFunction.GetIntFromDic(dic, "Level");
			role.Sex = PublicFunction.GetIntFromDic(dic, "Sex");
			HRLogicRole.GetInstance().SetMainRoleData(role);
			ArmyCorpData armyCorp = new ArmyCorpData();
			armyCorp.Id = PublicFunction.GetIntFromDic(dic, "ArmyCorpId");
			armyCorp.Name = PublicFunction.GetStringFromDic(dic, "ArmyCorpName");
			HRLogicArmyCorp.GetInstance().SetSelfArmyCorpData(armyCorp);
		}
		NotificationCenter.DefaultCenter().PostNotification(this, mReturnAccountLoginFunction, resultData);
	}
	/// <summary>
	/// 获取服务器列表
	/// </summary>
	public void SendGetServerListAllData(string returnFunction){
		mReturnServerListFunction = returnFunction;
		// The request body is an empty JSON object; no parameters are sent.
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", new MessageData(SERVERMESSAGE.G_SERVER_LIST, "ProcessGetServerListAllData", "{}", false));
	}
	private void ProcessGetServerListAllData(Notification ev){
		ResultData resultData = (ResultData)(ev.data);
		if(resultData.Result == 0){
			// On failure the previously loaded list stays.
			PublicFunction.DecodeJson(resultData.JsonData, out mServerListData);
		}
		NotificationCenter.DefaultCenter().PostNotification(this, mReturnServerListFunction, resultData);
	}
}
