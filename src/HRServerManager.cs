/*
 * Server connection logic: on notification registration it reads the server URL and ModifyIP flag
 * from the ServerSetting JSON in Resources and starts observing SendPhpMessage. Each such
 * notification, and a poll every mPollTime seconds once the main role has a nonzero id, becomes a
 * form POST carrying key, json and role id. The reply's Result, JsonData and KeyMsg go to the
 * message's handler name as a ResultData; then each row in the reply's Push field whose Key was
 * registered through AddMessageToDic is posted to its handler. Poll replies have no handler name,
 * so only their pushes are delivered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 服务器连接
/// 处理SendPhpMessage：把消息POST到服务器，返回的数据以ResultData发给消息指定的函数
/// 服务器推送的消息随每次返回和定时轮询带回，发给注册的函数
/// </summary>
public class HRServerManager : GTLogic {
	private static HRServerManager mInstance = null;
	public static HRServerManager GetInstance(){
		if(mInstance == null){
			mInstance = InstanceLogic<HRServerManager>();
		}
		return mInstance;
	}
	public string mServerUrl = string.Empty;									// 服务器地址，读自Resources/ServerSetting
	public bool mModifyIP = false;												// 可修改IP（账号输入不限长度）
	public float mPollTime = 3f;												// 登录后轮询推送消息的秒数
	/// <summary>
	/// Seconds since the last poll; reset to 0 each time a poll starts.
	/// </summary>
	private float mPollTimer = 0;
	private Dictionary<string, string> mDicReceiveMessage = new Dictionary<string, string>();	// 推送消息类型 -> 处理函数

	protected override void OnRegesterNotification(){
		base.OnRegesterNotification();
		TextAsset setting = Resources.Load("ServerSetting") as TextAsset;
		Dictionary<string, string> dic = PublicFunction.DecodeJson(setting.text);
		mServerUrl = PublicFunction.GetStringFromDic(dic, "ServerUrl");
		mModifyIP = PublicFunction.GetStringFromDic(dic, "ModifyIP") == "true";
		NotificationCenter.DefaultCenter().AddObserver(this, "SendPhpMessage");
	}
	/// <summary>
	/// 注册服务器推送的消息
	/// </summary>
	public void AddMessageToDic(string key, string function, bool onlyReceive){
		// Only keys with onlyReceive true are stored; registering the same key again replaces its
		// handler.
		if(onlyReceive){
			mDicReceiveMessage[key] = function;
		}
	}
	void Update(){
		// No polling until login gives the main role a nonzero id, and the timer does not advance
		// before then.
		if(HRLogicRole.GetInstance().GetMainRoleData().RoleId == 0){
			return;
		}
		mPollTimer += Time.deltaTime;
		// Time past the threshold is dropped on reset, so at 60 fps with 3 seconds a poll starts
		// about every 180 frames.
		if(mPollTimer >= mPollTime){
			mPollTimer = 0;
			// Each poll runs in its own coroutine, so a slow reply does not delay the next poll.
			StartCoroutine(PostMessage(SERVERMESSAGE.G_PUSH_POLL.ToString(), "{}", null));
		}
	}
	private void SendPhpMessage(Notification ev){
		MessageData message = (MessageData)ev.data;
		StartCoroutine(PostMessage(message.Key.ToString(), message.JsonData, message.Function));
	}
	private IEnumerator PostMessage(string key, string jsonData, string function){
		WWWForm form = new WWWForm();
		form.AddField("key", key);
		form.AddField("json", jsonData);
		form.AddField("role", HRLogicRole.GetInstance().GetMainRoleData().RoleId.ToString());
		WWW www = new WWW(mServerUrl, form);
		yield return www;
		ResultData resultData = new ResultData();
		string push = null;
		// Network error: Result -1, empty data, the error text in KeyMsg, and no pushes.
		if(www.error != null){
			// 连不上服务器时也返回，Result不为0
			resultData.Result = -1;
			resultData.JsonData = string.Empty;
			resultData.KeyMsg = www.error;
		}else{
			Dictionary<string, string> reply = PublicFunction.DecodeJson(www.text);
			// A reply with no Result, or text that is not JSON, also counts as -1; unparsable text
			// gives an empty table, so data and message become empty strings.
			resultData.Result = reply.ContainsKey("Result") ? PublicFunction.GetIntFromDic(reply, "Result") : -1;
			resultData.JsonData = PublicFunction.GetStringFromDic(reply, "JsonData");
			resultData.KeyMsg = PublicFunction.GetStringFromDic(reply, "KeyMsg");
			push = PublicFunction.GetStringFromDic(reply, "Push");
		}
		if(DebugLogSwitch){Debug.Log(key + " -> " + resultData.Result + " " + resultData.JsonData);}
		// The handler runs at once, before any push is delivered; a null function name posts
		// nothing.
		NotificationCenter.DefaultCenter().PostNotification(this, function, resultData);
		Dictionary<int, Dictionary<string, string>> pushRows;
		// A null or empty Push string yields no rows.
		PublicFunction.DecodeJson(push, out pushRows);
		foreach(Dictionary<string, string> row in pushRows.Values){
			string pushFunction;
			// Rows whose Key has no registered handler are skipped; push data leaves Result at 0.
			if(mDicReceiveMessage.TryGetValue(PublicFunction.GetStringFromDic(row, "Key"), out pushFunction)){
				ResultData pushData = new ResultData();
				pushData.JsonData = PublicFunction.GetStringFromDic(row, "JsonData");
				pushData.KeyMsg = PublicFunction.GetStringFromDic(row, "Key");
				NotificationCenter.DefaultCenter().PostNotification(this, pushFunction, pushData);
			}
		}
	}
}
