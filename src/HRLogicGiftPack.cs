/*
 * Keeps the team state for army-corp duplicates and routes team requests and server pushes. Each
 * Send method records which notification gets the reply, packs duplicate, corp, team and role IDs
 * as JSON keys a to d, and posts SendPhpMessage with a fixed Process handler name. Replies and the
 * five pushes registered at creation all pass through ProcessTroopsBack: on success it replaces
 * the counters and both lists from the reply, and in every case it posts the ResultData to the
 * recorded or fixed Return name.
 */
using System.Collections.Generic;
using PublicClass;
/// <summary>
/// 军团副本组队逻辑
/// 每个返回和推送都带着该副本的全部组队数据：队伍列表、自己队伍的队员、自己的队伍ID、协助次数、副本次数
/// </summary>
public class HRLogicGiftPack : GTLogic {
	private static HRLogicGiftPack mInstance = null;
	public static HRLogicGiftPack GetInstance(){
		if(mInstance == null){
			mInstance = InstanceLogic<HRLogicGiftPack>();
		}
		return mInstance;
	}
	/// <summary>
	/// SetArmyDupli can change this, but every successful reply resets it from the team ID.
	/// </summary>
	private int mArmyNum = 1;																// 显示界面 1队伍列表 2自己的队伍
	private int mTrooRank = 0;																// 自己的队伍ID 0没有队伍
	private int mHelpNum = 0;																// 剩余协助次数
	private int mArmyCorpDuplicateNum = 0;													// 剩余副本次数
	private List<ArmyCorpDuplicateData> mTroopList = new List<ArmyCorpDuplicateData>();		// 队伍列表
	private List<ArmyCorpDuplicateData> mRankList = new List<ArmyCorpDuplicateData>();		// 自己队伍的队员
	private List<ArmyCorpDuplicateData> mInvitedDataList = new List<ArmyCorpDuplicateData>();	// 收到的邀请
	/// <summary>
	/// Keyed by Process handler name, so only the latest return name per request kind is kept; two
	/// SendInitTroops calls before a reply both answer to the second caller's name.
	/// </summary>
	private Dictionary<string, string> mDicReturnFunction = new Dictionary<string, string>();	// 消息类型 -> 返回函数

	protected override void OnRegesterNotification(){
		base.OnRegesterNotification();
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcessInitTroops");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcessCreatRank");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcessAddRank");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcessKickedout");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcessDissMiss");
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcessGoaway");
		RegisterPush(SERVERMESSAGE.G_TROOPS_CREATE_UPDATE, "ProcessGreatRankUpadata");
		RegisterPush(SERVERMESSAGE.G_TROOPS_ADD_UPDATE, "ProcessAddRankUpadata");
		RegisterPush(SERVERMESSAGE.G_TROOPS_OUT_UPDATE, "ProcessOutRankdata");
		RegisterPush(SERVERMESSAGE.G_TROOPS_DIS_UPDATE, "ProcessDisRank");
		RegisterPush(SERVERMESSAGE.G_TROOPS_KICK_UPDATE, "ProcessKiceRankdata");
	}
	private void RegisterPush(SERVERMESSAGE key, string function){
		// The handler becomes an observer and its name is passed with the message name to
		// HRServerManager.AddMessageToDic, together with true.
		NotificationCenter.DefaultCenter().AddObserver(this, function);
		HRServerManager.GetInstance().AddMessageToDic(key.ToString(), function, true);
	}
	public void SetArmyDupli(int num){
		mArmyNum = num;
	}
	public int GetArmyNum(){
		return mArmyNum;
	}
	public int GetTrooRank(){
		return mTrooRank;
	}
	public int GetHelpNum(){
		return mHelpNum;
	}
	public int GetArmyCorpDuplicateNum(){
		return mArmyCorpDuplicateNum;
	}
	public List<ArmyCorpDuplicateData> GetTroopList(){
		return mTroopList;
	}
	public List<ArmyCorpDuplicateData> GetRankList(){
		return mRankList;
	}
	/// <summary>
	/// 队员列表的当前次序
	/// </summary>
	public List<ArmyCorpDuplicateData> GetNewSequenceRankList(){
		// Returns the stored list itself in the order the reply built it; changing it changes
		// GetRankList's list too.
		return mRankList;
	}
	public void ClearInvitedDataList(){
		mInvitedDataList.Clear();
	}
	public void SendInitTroops(string returnFunction, int dulipId){
		// Unused IDs are sent as 0; e.g. SendKickedout(f, 7, 1001, 3) sends a=3, b=0, c=7, d=1001.
		Send(SERVERMESSAGE.G_TROOPS_INIT, "ProcessInitTroops", returnFunction, dulipId, 0, 0, 0);
	}
	public void SendCreatRank(string returnFunction, int armyCorpId, int dulipId){
		Send(SERVERMESSAGE.G_TROOPS_CREATE, "ProcessCreatRank", returnFunction, dulipId, armyCorpId, 0, 0);
	}
	public void SendAddRank(string returnFunction, int armyCorpId, int rankId, int dulipId){
		Send(SERVERMESSAGE.G_TROOPS_ADD, "ProcessAddRank", returnFunction, dulipId, armyCorpId, rankId, 0);
	}
	public void SendKickedout(string returnFunction, int rankId, long roleId, int dulipId){
		Send(SERVERMESSAGE.G_TROOPS_KICKOUT, "ProcessKickedout", returnFunction, dulipId, 0, rankId, roleId);
	}
	public void SendDissMiss(string returnFunction, int rankId, int dulipId){
		Send(SERVERMESSAGE.G_TROOPS_DISMISS, "ProcessDissMiss", returnFunction, dulipId, 0, rankId, 0);
	}
	public void SendGoaway(string returnFunction, int rankId, int dulipId){
		Send(SERVERMESSAGE.G_TROOPS_GOAWAY, "ProcessGoaway", returnFunction, dulipId, 0, rankId, 0);
	}
	/// <summary>
	/// a副本ID b军团ID c队伍ID d角色ID
	/// </summary>
	private void Send(SERVERMESSAGE key, string processFunction, string returnFunction, int dulipId, int armyCorpId, int rankId, long roleId){
		// Stored before posting so the handler can look it up; each Process handler reads its
		// entry by key, so it needs an earlier Send of its kind.
		mDicReturnFunction[processFunction] = returnFunction;
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("a", dulipId.ToString());
		dictionary.Add("b", armyCorpId.ToString());
		dictionary.Add("c", rankId.ToString());
		dictionary.Add("d", roleId.ToString());
		string jsonData = PublicFunction.TransToJson(dictionary);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", new MessageData(key, processFunction, jsonData, false));
	}
	private void ProcessInitTroops(Notification ev){
		ProcessTroopsBack(ev, mDicReturnFunction["ProcessInitTroops"]);
	}
	private void ProcessCreatRank(Notification ev){
		ProcessTroopsBack(ev, mDicReturnFunction["ProcessCreatRank"]);
	}
	private void ProcessAddRank(Notification ev){
		ProcessTroopsBack(ev, mDicReturnFunction["ProcessAddRank"]);
	}
	private void ProcessKickedout(Notification ev){
		ProcessTroopsBack(ev, mDicReturnFunction["ProcessKickedout"]);
	}
	private void ProcessDissMiss(Notification ev){
		ProcessTroopsBack(ev, mDicReturnFunction["ProcessDissMiss"]);
	}
	private void ProcessGoaway(Notification ev){
		ProcessTroopsBack(ev, mDicReturnFunction["ProcessGoaway"]);
	}
	//推送：有队伍创建、有人加入、有人离开、队伍解散、被踢出
	private void ProcessGreatRankUpadata(Notification ev){
		ProcessTroopsBack(ev, "ReturnGreatRankUpadata");
	}
	private void ProcessAddRankUpadata(Notification ev){
		ProcessTroopsBack(ev, "ReturnAddRankUpadata");
	}
	private void ProcessOutRankdata(Notification ev){
		ProcessTroopsBack(ev, "ReturnOutRankdata");
	}
	private void ProcessDisRank(Notification ev){
		ProcessTroopsBack(ev, "ReturnDisRank");
	}
	private void ProcessKiceRankdata(Notification ev){
		ProcessTroopsBack(ev, "ReturnKiceRankdata");
	}
	/// <summary>
	/// 成功时更新组队数据，无论成败都发给返回函数
	/// </summary>
	private void ProcessTroopsBack(Notification ev, string returnFunction){
		ResultData resultData = (ResultData)(ev.data);
		// Result 0 is success; on any other value all team state keeps its previous values.
		if(resultData.Result == 0){
			Dictionary<string, string> dic = PublicFunction.DecodeJson(resultData.JsonData);
			mHelpNum = PublicFunction.GetIntFromDic(dic, "HelpNum");
			mArmyCorpDuplicateNum = PublicFunction.GetIntFromDic(dic, "DuplicateNum");
			mTrooRank = PublicFunction.GetIntFromDic(dic, "RankId");
			// The view becomes 1, the team list, when RankId is 0 and 2, the own team, otherwise.
			mArmyNum = mTrooRank == 0 ? 1 : 2;
			// Teams and Members are JSON strings inside the reply that are decoded again; fresh
			// lists replace the old ones, so references callers held keep the old data.
			mTroopList = ReadRankList(PublicFunction.GetStringFromDic(dic, "Teams"));
			mRankList = ReadRankList(PublicFunction.GetStringFromDic(dic, "Members"));
		}
		NotificationCenter.DefaultCenter().PostNotification(this, returnFunction, resultData);
	}
	private List<ArmyCorpDuplicateData> ReadRankList(string json){
		List<ArmyCorpDuplicateData> ret = new List<ArmyCorpDuplicateData>();
		Dictionary<int, Dictionary<string, string>> rows;
		PublicFunction.DecodeJson(json, out rows);
		// Each row becomes a new ArmyCorpDuplicateData; RoleCreatID and RoleID are read as long,
		// the rest as int or string.
		foreach(Dictionary<string, string> row in rows.Values){
			ArmyCorpDuplicateData data = new ArmyCorpDuplicateData();
			data.Rankid = PublicFunction.GetIntFromDic(row, "Rankid");
			data.RankName = PublicFunction.GetStringFromDic(row, "RankName");
			data.RankDuplicaName = PublicFunction.GetStringFromDic(row, "RankDuplicaName");
			data.RankNum = PublicFunction.GetIntFromDic(row, "RankNum");
			data.Isleader = PublicFunction.GetIntFromDic(row, "Isleader");
			data.RoleCreatID = PublicFunction.GetLongFromDic(row, "RoleCreatID");
			data.RoleID = PublicFunction.GetLongFromDic(row, "RoleID");
			data.RoleLevel = PublicFunction.GetIntFromDic(row, "RoleLevel");
			data.Sex = PublicFunction.GetIntFromDic(row, "Sex");
			data.CombatNum = PublicFunction.GetIntFromDic(row, "CombatNum");
			ret.Add(data);
		}
		return ret;
	}
}
