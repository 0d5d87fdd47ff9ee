	/*
	 * Keeps the player's mailbox state and handles the server requests for it. Each Send method
	 * stores the notification name its caller wants answered, then posts a "SendPhpMessage"
	 * request that names a matching Process method. When the reply arrives, that Process method
	 * posts the ResultData back under the stored name. ProcessGetMailInitDataBack turns a
	 * mail-list reply into LogicMailData entries in mListMailData, which GetListMailData hands out
	 * while it sets the mail badge state. SendGetMailData chains three list requests (categories
	 * 11, 12 and 13) through those callbacks before it answers its own caller, and a G_MAIL_UPDATE
	 * message marks new mail and raises the main-UI mail superscript.
	 */
	using System;
	using UnityEngine;
	using System.Collections.Generic;
	/// <summary>
	/// 他的Logic类
	/// </summary>
	public class HRLogicMail : GTLogic {
		private static HRLogicMail mInstance = null;
		/// <summary>
		/// Created on the first call through InstanceLogic and reused afterwards, so every caller
		/// shares the state held in the fields below.
		/// </summary>
		public static HRLogicMail GetInstance(){
			if(mInstance == null){
				mInstance = InstanceLogic<HRLogicMail>();
			}
			return mInstance;
		}
		/// <summary>
		/// Reset on each successful list reply and counting only the mails kept from that reply, so
		/// after the chained load it holds the last step's count, not the total.
		/// </summary>
		private int mAddMailAmount = 0;								// 已经获得的添加的邮件数量
		private int mMailMenuType = 0;								// 当前邮件菜单类型   全部    系统   战斗玩家公会
		/// <summary>
		/// True when the latest SendGetMailInitData asked for the same category as the request
		/// before it; computed before mMailMenuType is overwritten.
		/// </summary>
		public  bool  mBoolIsTheSameMenuType = false;			    // 是否同一个菜单类型
		/// <summary>
		/// A single slot: a second list request sent before the first reply arrives redirects both
		/// replies to the newer name.
		/// </summary>
		private string mReturnMailInitDataFunction = null;
		/// <summary>
		/// Offset of the latest list request; 0 makes the reply replace mListMailData instead of
		/// extending it.
		/// </summary>
		private int mLastMailAmount = 0;							// 请求的已有邮件数量，为0时重新获取列表
		
		/// <summary>
		/// Filled by ProcessGetMailInitDataBack; callers get copies from GetListMailData.
		/// </summary>
		private List<PublicClass.LogicMailData> mListMailData = new List<PublicClass.LogicMailData>();
		
		private PublicClass.OPENMAILWAY  mOpenMailWay = PublicClass.OPENMAILWAY.FromHome;
		
		/// <summary>
		/// Only the mail list is dropped here; counts, sign type, flags and stored return names
		/// keep their values.
		/// </summary>
		protected override void OnClearData(){
			base.OnClearData();
			mListMailData.Clear();
		}
		protected override void OnRegesterNotification(){
			base.OnRegesterNotification();
			RegisterMessage();
            RegisterOnlyReceiveMessage();

			/**
			 * 给定消息通知类型，及处理的方法名称
			 * 消息中心可能ProcessXXX函数，判断自己是密码修改还是账号申请
			 * 消息产生的数据结构可能和程序注册此消息时的数据需求不匹配，产生崩溃
			 * 故通过给定的消息通知类型区分
			 * */
        }
        /// <summary>
        /// 注册只收不发的消息
        /// </summary>
        public void RegisterOnlyReceiveMessage()
        {
            // The same handler name is also paired with G_MAIL_UPDATE in HRServerManager; no Send
            // method in this class requests G_MAIL_UPDATE.
            NotificationCenter.DefaultCenter().AddObserver(this, "ProcessGetNewMailIPromptDataBack");
            HRServerManager.GetInstance().AddMessageToDic(SERVERMESSAGE.G_MAIL_UPDATE.ToString(),"ProcessGetNewMailIPromptDataBack",true);
        }
		private int mMailSignType = -1;//数据类型	-1默认 //0：系统提示新邮件  //1：读取邮件数量
		/// <summary>
		/// Holds the mail last passed to SetMailMessageAllType; GetMailMessageAllType returns a
		/// fresh copy of it.
		/// </summary>
		private PublicClass.MailMessageInfoDate mMailMessageAllType = new PublicClass.MailMessageInfoDate();		private bool mBoolNewMailFlag = false;      //推送过来的新邮件标志


        //定义的Funciton
        private string mProcessMailDelete = null;
		private void RegisterMessage(){

			// Each string is both the observed notification and the name of the method that
			// handles it, so renaming a handler means renaming its string here and in the
			// MessageData of the matching Send call.
			NotificationCenter.DefaultCenter().AddObserver(this, "ProcessGetMailInitDataBack");
			NotificationCenter.DefaultCenter().AddObserver(this, "ProcessMailDelete");
			NotificationCenter.DefaultCenter().AddObserver(this, "ProcessMailAnnotation");
			NotificationCenter.DefaultCenter().AddObserver(this, "SendMailReceive");
			NotificationCenter.DefaultCenter().AddObserver(this, "ProcessMailReceive");

			NotificationCenter.DefaultCenter().AddObserver(this, "ProcessGetMessgeMailData");
			NotificationCenter.DefaultCenter().AddObserver(this, "ProcessGetSetMailData");
			NotificationCenter.DefaultCenter().AddObserver(this, "ProcessGetFriendMailData");

		}
		
		
		/// <summary>
		/// 获取 id列表icolist 发送者sender 类型type 内容content
		/// </summary>
		/// <returns>The list mail data.</returns>
		public List<PublicClass.LogicMailData> GetListMailData(){

			// Builds a new list holding the same entries, so callers can add or remove items
			// without touching mListMailData. In the same pass it sets mMailSignType and posts the
			// mail superscript once per mail. Example: IsRead values 1, 0, 1 give -1 at the first
			// mail, 0 at the second and 0 kept at the third, with three posts.
			List<PublicClass.LogicMailData> ret = new List<PublicClass.LogicMailData>();
			for(int i =0 ,max = mListMailData.Count;i<max;i++)
			{
				ret.Add(mListMailData[i]);

            //============================显示邮件提示图标==============================
        if (mListMailData[i].IsRead == 1)
        {
            // A read mail does not undo the 0 of an earlier unread mail, so after the loop the
            // sign is 0 if any mail is unread, else -1. An empty list leaves it unchanged and
            // posts nothing.
            if (i == 0) { mMailSignType = -1; }
            PublicClass.MAINUISUPERSCRIPT mailPost = PublicClass.MAINUISUPERSCRIPT.MAIL;
            //发送通知
            NotificationCenter.DefaultCenter().PostNotification(this, "ReturnAutoMainuiSuperscript", mailPost);
        }
				else
				{
					mMailSignType = 0;
					PublicClass.MAINUISUPERSCRIPT mailPost = PublicClass.MAINUISUPERSCRIPT.MAIL;
					//发送通知
					NotificationCenter.DefaultCenter().PostNotification(this, "ReturnAutoMainuiSuperscript", mailPost);
					
				
			}

			
			}
						return ret;
				}

		/// <param name="way">Way.</param>
		public void SetOpenMailWay(PublicClass.OPENMAILWAY way){
			mOpenMailWay = way;
		}
		/// <returns>The open mail way.</returns>
		public  PublicClass.OPENMAILWAY GetOpenMailWay(){
			return mOpenMailWay;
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
			// After this, a SendGetMailInitData with menuType 0 counts as the same category, and
			// any other type counts as a change.
			mMailMenuType = 0;					//默认为全部菜单类型
			mListMailData.Clear();				//邮件列表数据清空
		}
		/// <param name="returnFunction">Return function.</param>
		/// <param name="menuType">Menu type.</param>
		/// <param name="lastMailAmount">Last mail amount.</param>
		public void SendGetMailInitData(string returnFunction,int menuType,int lastMailAmount){
			// The waiting overlay is turned on for every list request, including each step of the
			// SendGetMailData chain; ProcessGetMailInitDataBack does not turn it off.
			HRSceneManager.GetInstance().ShowWaitingScene(true);
			mReturnMailInitDataFunction = returnFunction;
			mLastMailAmount = lastMailAmount;
			
			// Compare with the previous category before overwriting it; doing it after the
			// assignment would always report the same type.
			if(mMailMenuType != menuType){
				mBoolIsTheSameMenuType = false;
			}else{
				mBoolIsTheSameMenuType = true;
			}
			
			mMailMenuType = menuType;
			
			Dictionary<string,string> dictionary = new Dictionary<string, string>();
			// Keys a and b carry menuType and lastMailAmount as strings; the second step of
			// SendGetMailData sends a=12, b=10.
			dictionary.Add("a",menuType.ToString());
			dictionary.Add("b",lastMailAmount.ToString());
			string jsonData = PublicFunction.TransToJson(dictionary);
			NotificationCenter.DefaultCenter().PostNotification(this,"SendPhpMessage",new MessageData(SERVERMESSAGE.G_Mail_INIT,"ProcessGetMailInitDataBack",jsonData,false));
		}
        /// <summary>
        /// Separate from mMailMenuType: setting this property changes neither the category sent nor
        /// the same-type check.
        /// </summary>
        public int MailMenuType
        {
            get;
            set;
        }
        /// <summary>
        /// 获取邮件信息成功后的数据
        /// </summary>
        /// <param name="ev">Ev.</param>
        private void ProcessGetMailInitDataBack(Notification ev)
        {
            ResultData resultData = (ResultData)(ev.data);
            // On a non-zero Result nothing is parsed, the list and mAddMailAmount keep their
            // earlier values, and the result is still forwarded below.
            if (resultData.Result == 0)
            {
                Dictionary<int, Dictionary<string, string>> jsonDic = new Dictionary<int, Dictionary<string, string>>();
                PublicFunction.DecodeJson(resultData.JsonData, out jsonDic);

                // The list is replaced only by a request with offset 0; a later page or chained
                // category is appended. mAddMailAmount counts only the mails kept from this reply.
                if (mLastMailAmount == 0) { mListMailData.Clear(); }//清空邮件列表数据
                mAddMailAmount = 0;

                foreach (Dictionary<string, string> dic in jsonDic.Values) {
                    string returnDate = PublicFunction.GetStringFromDic(dic, "CreateDate");
                    // Plus signs become spaces before parsing; if TryParse still fails,
                    // timeCurrent is DateTime.MinValue and DateDiff measures from that.
                    returnDate = returnDate.Replace("+", " ");

                    DateTime timeCurrent;
                    System.DateTime.TryParse(returnDate, out timeCurrent);
                    string stime = PublicFunction.DateDiff(timeCurrent, DateTime.Now);

                    PublicClass.LogicMailData data = new PublicClass.LogicMailData();
                    data.Date = stime;//时间格式化
                    data.MailMenuType = PublicFunction.GetIntFromDic(dic, "TypeID");//将要脚本列表对应的菜单类型大类
                    // Entries with TypeID 0 are dropped before any other field is read and are not
                    // counted in mAddMailAmount.
                    if (data.MailMenuType == 0) { continue; }


                    data.MailId = PublicFunction.GetIntFromDic(dic, "id");//邮件ID
                    data.MailTypeId = PublicFunction.GetIntFromDic(dic, "DataRt");//邮件内容类型0默认，1邮件攻击，2公会申请，3邀请
                    data.IsRead = PublicFunction.GetIntFromDic(dic, "IsRead");//是否已读取
                    data.IcoList = PublicFunction.GetStringFromDic(dic, "PropsStr");//邮件中附带的物品
                    data.Sex = PublicFunction.GetIntFromDic(dic, "Sex");//性别
                    data.Lv = PublicFunction.GetIntFromDic(dic, "Level");//邮件发送着的角色等级
                    if (DebugLogSwitch) { Debug.Log(data.MailTypeId); }

                    // Title keeps the whole DataDetail text, while the split below stores its
                    // underscore-separated parts.
                    data.Title = PublicFunction.GetStringFromDic(dic, "DataDetail");//相关的标题

                    // Only one to four parts are stored: "a_b" yields two params, while text with
                    // five or more parts adds none. Split always returns at least one part, so
                    // text without an underscore takes the Length == 1 branch.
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
                    //发送者角色ID
                    //邮件内容 战斗ID  公会ID
                    //玩家详情 玩家ID(  0表示  为系统邮件 )
                    mAddMailAmount++;
                    mListMailData.Add(data);
                }
            }
            // Runs after the list is updated, on success and failure alike; in the SendGetMailData
            // chain this name is the next step's handler.
            NotificationCenter.DefaultCenter().PostNotification(this, mReturnMailInitDataFunction, resultData);
        }

	

	
	
	
	
	
				
				//获取、设置 设置邮件数据类型	-1默认 //0：系统提示新邮件  //1：读取邮件数量
				public	int MailSignType{
						get{ return mMailSignType;}
						set{ mMailSignType = value; }
				}
				//获取、设置 推送过来的新邮件标志    
				public bool GetBoolNewMailFlag(){
						return mBoolNewMailFlag;
				}
				//获取、设置 推送过来的新邮件标志    
				public void SetBoolNewMailFlag(bool flag){
						mBoolNewMailFlag = flag;
				}

				//推送过来的新邮件
				private void ProcessGetNewMailIPromptDataBack(Notification ev){
						if (DebugLogSwitch.Equals(true)) {
								Debug.LogError ("来新邮件啦");
						}
						// The new-mail flag stays true until SetBoolNewMailFlag changes it; the
						// sign can be moved again by GetListMailData or MailSignType.
						mMailSignType = 0;					//数据类型	-1默认 //0：系统提示新邮件  //1：读取邮件数量
			mBoolNewMailFlag = true;                                       //推送过来的新邮件标志
						PublicClass.MAINUISUPERSCRIPT mailPost = PublicClass.MAINUISUPERSCRIPT.MAIL;
						//发送通知
						NotificationCenter.DefaultCenter().PostNotification(this, "ReturnAutoMainuiSuperscript", mailPost);

				}

				//保存邮件信息 	邮箱菜单显示默认信息
				/// <summary>
				/// icon / sender / type / content
				/// </summary>
				public void SetMailMessageAllType(int id,string icolist,string sender,int type,string content,long objId,GameObject item){

			// Overwrites the single stored record in place, so only the last mail passed in is
			// kept.
			mMailMessageAllType.MailTypeId = id;
			mMailMessageAllType.IcoList = icolist;
			mMailMessageAllType.Sender = sender;
			mMailMessageAllType.Type = type;
			mMailMessageAllType.Conten = content;
			mMailMessageAllType.Id = objId;
				
				}

	/// <returns>The mail message all type.</returns>
	public PublicClass.MailMessageInfoDate GetMailMessageAllType(){
				// Builds a new object from the stored values, so changes made by the caller do not
				// alter the kept record.
				return new PublicClass.MailMessageInfoDate{
						MailTypeId = mMailMessageAllType.MailTypeId,
						IcoList = mMailMessageAllType.IcoList,
						Sender = mMailMessageAllType.Sender,
						Type = mMailMessageAllType.Type,
						Conten = mMailMessageAllType.Conten,
						Id = mMailMessageAllType.Id
				};
		}

	/// <summary>
	/// 邮件删除
	/// </summary>
	/// <param name="returnFunction">Return function.</param>
	/// <param name="mailId">Mail identifier.</param>
	public void SendMailDelete(string returnFunction,int mailId){
		// One stored return name per request kind: the reply is forwarded to whichever name was
		// set last.
		mProcessMailDelete = returnFunction;
		Dictionary<string,string> dictionary = new Dictionary<string, string>();
		dictionary.Add("a", mailId.ToString());
		string jsonData = PublicFunction.TransToJson(dictionary);
		// Key a carries the mail id; ProcessMailDelete forwards the ResultData unchanged and
		// leaves mListMailData as it is.
		NotificationCenter.DefaultCenter().PostNotification(this,"SendPhpMessage",new MessageData(SERVERMESSAGE.G_MAIL_DELETE,"ProcessMailDelete",jsonData,false));
	}
	private void ProcessMailDelete(Notification ev){
		ResultData resultData = (ResultData)(ev.data);
		NotificationCenter.DefaultCenter().PostNotification(this,mProcessMailDelete,resultData);
	}
	
	//邮件批注  mailId为邮件的id
	//将已读取的邮件回执
	private string mProcessMailAnnotation = null;
	public void SendMailAnnotation(string returnFunction,int mailId){
		// Only the server is told; IsRead in mListMailData changes only when a later list reply
		// rebuilds the entries.
		mProcessMailAnnotation = returnFunction;
		Dictionary<string,string> dictionary = new Dictionary<string, string>();
		dictionary.Add("a", mailId.ToString());
		string jsonData = PublicFunction.TransToJson(dictionary);
		NotificationCenter.DefaultCenter().PostNotification(this,"SendPhpMessage",new MessageData(SERVERMESSAGE.G_MAIL_ISREAD,"ProcessMailAnnotation",jsonData,false));
	}
	private void ProcessMailAnnotation(Notification ev){
		ResultData resultData = (ResultData)(ev.data);
		NotificationCenter.DefaultCenter().PostNotification(this,mProcessMailAnnotation,resultData);
	}

	private string mProcessMailReceive = null;
	//领取附件 参数为邮件的id
	public void SendMailReceive(string returnFunction,int mailId){
		// The attachment result is only forwarded; mListMailData is left as it is.
		mProcessMailReceive = returnFunction;
		Dictionary<string,string> dictionary = new Dictionary<string, string>();
		dictionary.Add("a", mailId.ToString());
		string jsonData = PublicFunction.TransToJson(dictionary);
		NotificationCenter.DefaultCenter().PostNotification(this,"SendPhpMessage",new MessageData(SERVERMESSAGE.G_Mail_EXTRACT_THE_ITEMS,"ProcessMailReceive",jsonData,false));
	}
	private void ProcessMailReceive(Notification ev){
		ResultData resultData = (ResultData)(ev.data);
		NotificationCenter.DefaultCenter().PostNotification(this,mProcessMailReceive,resultData);
	}
//=====================发往Scene层============================
		public GTScene mNowGTScene;														//当前Scene

		//获取邮件数据
		private string mReturnGetMaildata = null;
		//外部调用发送 获取邮件数据
		public void SendGetMailData(string returnFunction){
				// Starts a three-step load. Category 11 at offset 0 clears the list, then 12 at
				// offset 10 and 13 at offset 20 append to it. Each step runs only if the previous
				// Result was 0, and the caller is answered once, by whichever step ends the chain.
				mReturnGetMaildata = returnFunction;
				SendGetMailInitData("ProcessGetMessgeMailData",11,0);
		}
		
		//获取角色邮件数据 成功回调
		private void ProcessGetMessgeMailData(Notification ev){

				ResultData resultData = (ResultData)(ev.data);

		
				//当获取角色邮件数据不成功 不需要再继续  发系统的消息了
				if(resultData.Result == 0){
						// SendGetMailInitData overwrites its own return name for the next step,
						// which is why the caller's name is kept in mReturnGetMaildata instead.
						SendGetMailInitData("ProcessGetSetMailData",12,10);
				}else{
						// On failure the chain stops here, and KeyMsg is set to G_Mail_INIT before
						// the caller is answered.
						resultData.KeyMsg = SERVERMESSAGE.G_Mail_INIT.ToString();
						NotificationCenter.DefaultCenter().PostNotification(this,mReturnGetMaildata,resultData);
				}
		}
		//邮件| 系统|  获取系统邮件数据成功 回调
		private void ProcessGetSetMailData(Notification ev){
				ResultData resultData = (ResultData)(ev.data);

				//发送 邮件| 好友|    邮件数据请求
				if(resultData.Result == 0){
						// Third and last request, at offset 20; its handler always answers the
						// caller.
						SendGetMailInitData("ProcessGetFriendMailData",13,20);
				}else{
						resultData.KeyMsg = SERVERMESSAGE.G_Mail_INIT.ToString();
						NotificationCenter.DefaultCenter().PostNotification(this,mReturnGetMaildata,resultData);
				}

		}
		//邮件|好友|获取好友邮件数据成功 回调
		private void ProcessGetFriendMailData(Notification ev){
				ResultData resultData = (ResultData)(ev.data);

				// The last step always reports to mReturnGetMaildata, whether it succeeded or
				// failed. mListMailData then holds the mails of all three categories.
				resultData.KeyMsg = SERVERMESSAGE.G_Mail_INIT.ToString();
				NotificationCenter.DefaultCenter().PostNotification(this,mReturnGetMaildata,resultData);
		}
	}
