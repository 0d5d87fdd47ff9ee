/*
 * Loads a second mail list and a mail-count summary from the server, using the same request
 * pattern as HRLogicMail. A Send method stores the caller's notification name where needed and
 * posts a "SendPhpMessage" request, and the Process handler it names parses the reply.
 * SendMailUpdateNum leads to three counts in mMailUpdateNumsList, which GetMailUpdateNumsList
 * copies out. SendGetMailInitData always asks for category 12. ProcessGetMailFriendInitDataBack
 * replaces or extends mListMailData depending on whether the requested menu type changed, and
 * filters entries by the MailMenuType property.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 他的Logic类
/// </summary>
/// 离线玩家的邮件
public class HRLogicMailFriend : GTLogic
{
    protected static HRLogicMailFriend mInstance = null;
    /// <summary>
    /// Created on the first call through InstanceLogic and shared by all callers afterwards.
    /// </summary>
    public static HRLogicMailFriend GetInstance(){
        if (mInstance == null)
        {
            mInstance = InstanceLogic<HRLogicMailFriend>();
        }
        return mInstance;
    }
	private int mAddMailAmount = 0;								// 已经获得的添加的邮件数量
	private int mMailMenuType = 0;								// 当前邮件菜单类型   全部    系统   战斗玩家公会
	public  bool  mBoolIsTheSameMenuType = false;			// 是否同一个菜单类型
    private string mReturnMailInitDataFunction = null;
	
	/// <summary>
	/// Holds the three counts of the last successful update reply, in the order a, b, c; a failed
	/// reply leaves it as it was.
	/// </summary>
	private List<int> mMailUpdateNumsList = new List<int>();						// 邮件更新数据  //在线直接提示//离线登陆提示 --类别id
	private List<PublicClass.LogicMailData> mListMailData = new List<PublicClass.LogicMailData>();
    /// <summary>
    /// Only the base data is cleared; mListMailData and mMailUpdateNumsList keep their contents.
    /// </summary>
    protected override void OnClearData()
    {
        base.OnClearData();
    }
    protected override void OnRegesterNotification()
    {
        base.OnRegesterNotification();
        RegisterMessage();
    }
    private void RegisterMessage()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "ProcessMailUpdateNum");
        NotificationCenter.DefaultCenter().AddObserver(this, "ProcessGetMailFriendInitDataBack");
    }
    /// <summary>
    /// 邮件数量提示
    /// </summary>
    public void SendMailUpdateNum(string funtion)
    {
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        // The request carries an empty JSON object. ProcessMailUpdateNum stores the counts but
        // posts no notification of its own, so callers read them through GetMailUpdateNumsList.
        string jsonData = PublicFunction.TransToJson(dictionary);
        NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", new MessageData(SERVERMESSAGE.G_MAIL_UPDATE_NUM, "ProcessMailUpdateNum", jsonData, false));
    }
    /// <summary>
    /// 返回的邮件更新数据列表
    /// </summary>
    /// <returns></returns>
    public List<int> GetMailUpdateNumsList()
    {
        // Returns a new list of the same ints, so callers cannot change the stored counts.
        List<int> ret = new List<int>();
        for (int i = 0, max = mMailUpdateNumsList.Count; i < max; i++)
        {
            ret.Add(mMailUpdateNumsList[i]);
        }
        return ret;
    }
    /// <summary>
    /// 在线直接提示
    /// </summary>
    /// <param name="ev"></param>
    private void ProcessMailUpdateNum(Notification ev)
    {
        ResultData resultData = (ResultData)(ev.data);

        if (resultData.Result == 0)
        {
            mMailUpdateNumsList.Clear();

            Dictionary<string, string> jsonDic = PublicFunction.DecodeJson(resultData.JsonData);
            int a = PublicFunction.GetIntFromDic(jsonDic, "a");
            int b = PublicFunction.GetIntFromDic(jsonDic, "b");
            int c = PublicFunction.GetIntFromDic(jsonDic, "c");

            //需要用中文表示
            mMailUpdateNumsList.Add(a);
            mMailUpdateNumsList.Add(b);
            mMailUpdateNumsList.Add(c);
        }
    }
    /// <summary>
	/// Gets the add mail amount.
	/// </summary>
	/// <returns>The add mail amount.</returns>
	public int GetAddMailAmount(){
		return mAddMailAmount;
	}
	/// <summary>
	/// 设置邮件默认值
	/// </summary>
	public void SetMailMenuTypeDefaultVale(){
		mMailMenuType = 0;					//默认为全部菜单类型
	}
	/// <param name="returnFunction">Return function.</param>
	/// <param name="menuType">Menu type.</param>
	/// <param name="lastMailAmount">Last mail amount.</param>
	/// 给服务器发送 获取好友邮件信息请求
	public void SendGetMailInitData(string returnFunction, int menuType, int lastMailAmount)
    {
        // Unlike HRLogicMail, no waiting overlay is shown for this request.
        mReturnMailInitDataFunction = returnFunction;

        // Compared before mMailMenuType is overwritten. Example: starting from 0, a first call
        // with 12 gives false and the reply clears the list; a second call with 12 gives true and
        // the reply appends.
        if (mMailMenuType != menuType)
        {
            mBoolIsTheSameMenuType = false;
        }
        else
        {
            mBoolIsTheSameMenuType = true;
        }
        mMailMenuType = menuType;

        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        // The request always sends category 12, whatever menuType is passed; menuType only affects
        // mBoolIsTheSameMenuType. lastMailAmount is the offset of the page.
        dictionary.Add("a", 12.ToString());
        dictionary.Add("b", lastMailAmount.ToString());
        string jsonData = PublicFunction.TransToJson(dictionary);
        NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", new MessageData(SERVERMESSAGE.G_Mail_INIT, "ProcessGetMailFriendInitDataBack", jsonData, false));
    }
    public int MailMenuType
    {
        get;
        set;
    }
    private void ProcessGetMailFriendInitDataBack(Notification ev)
    {
        if (DebugLogSwitch) { Debug.Log("MailFriend: "+ev.data); }
        ResultData resultData = (ResultData)(ev.data);
        if (DebugLogSwitch) { Debug.Log(resultData.JsonData); }
        if (resultData.Result == 0)
        {
            Dictionary<int, Dictionary<string, string>> jsonDic = new Dictionary<int, Dictionary<string, string>>();
            PublicFunction.DecodeJson(resultData.JsonData, out jsonDic);

            // Reads the flag from the most recent request, so a reply that arrives after a newer
            // SendGetMailInitData call follows that newer call's setting.
            if (mBoolIsTheSameMenuType.Equals(false))
            {
                mListMailData.Clear();							//如果不是同一个菜单类型，那么清理邮件信息表,为了不影响其他菜单窗口的显示
            }

            mAddMailAmount = 0;
            foreach (Dictionary<string, string> dic in jsonDic.Values)
            {
                //如果菜单类型不是全部的话，需要过滤数据
                if (MailMenuType != 0 && MailMenuType != PublicFunction.GetIntFromDic(dic, "TypeID"))
                {
                    continue;
                }
                string returnDate = PublicFunction.GetStringFromDic(dic, "CreateDate");
                returnDate = returnDate.Replace("+", " ");

                DateTime timeCurrent;
                // On a failed parse timeCurrent is DateTime.MinValue, and DateDiff measures from
                // that.
                System.DateTime.TryParse(returnDate, out timeCurrent);

                string stime = PublicFunction.DateDiff(timeCurrent, DateTime.Now);

                PublicClass.LogicMailData data = new PublicClass.LogicMailData();
                data.Date = stime;//时间格式化
                data.MailMenuType = PublicFunction.GetIntFromDic(dic, "TypeID");//将要脚本列表对应的菜单类型大类
                data.MailId = PublicFunction.GetIntFromDic(dic, "id");//邮件ID
                data.MyRoleId = PublicFunction.GetLongFromDic(dic, "RoleID");//角色ID
                data.MailTypeId = PublicFunction.GetIntFromDic(dic, "DataRt");//邮件内容类型0默认，1邮件攻击，2公会申请，3邀请
                if (DebugLogSwitch) { Debug.Log(data.MailTypeId); }
                // Stores one to four underscore-separated parts of DataDetail, and none when there
                // are five or more; unlike HRLogicMail, no Title is set here.
                string[] getStr = PublicFunction.GetStringFromDic(dic, "DataDetail").Split('_');
                if (getStr.Length == 1)
                {
                    data.ListContentParam.Add(getStr[0]);
                }
                else if (getStr.Length == 2)
                {
                    data.ListContentParam.Add(getStr[0]);
                    data.ListContentParam.Add(getStr[1]);
                }
                else if (getStr.Length == 3)
                {
                    data.ListContentParam.Add(getStr[0]);
                    data.ListContentParam.Add(getStr[1]);
                    data.ListContentParam.Add(getStr[2]);
                }
                else if (getStr.Length == 4)
                {
                    data.ListContentParam.Add(getStr[0]);
                    data.ListContentParam.Add(getStr[1]);
                    data.ListContentParam.Add(getStr[2]);
                    data.ListContentParam.Add(getStr[3]);
                }
                data.PlayerOrCombatOrUnionId = PublicFunction.GetLongFromDic(dic, "DataID");
                // Counts only the entries that passed the filter in this reply.
                mAddMailAmount++;
                mListMailData.Add(data);

            }
            if (DebugLogSwitch) { Debug.Log(mListMailData.Count); }
        }
        // Forwarded under the stored name on success and failure alike; on failure the list and
        // mAddMailAmount keep their earlier values.
        NotificationCenter.DefaultCenter().PostNotification(this, mReturnMailInitDataFunction, resultData);
    }
}
