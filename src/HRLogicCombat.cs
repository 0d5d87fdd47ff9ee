/*
 * Sends the multi-player combat start request and relays its answer: the four values go out as
 * JSON keys a to d in a SendPhpMessage notification that names ProcessCombatPeopleBegin as
 * handler, and that handler reposts the reply data unchanged as ReturnCombatPeopleBegin.
 */
using System.Collections.Generic;
using PublicClass;
/// <summary>
/// 战斗逻辑
/// </summary>
public class HRLogicCombat : GTLogic {
	private static HRLogicCombat mInstance = null;
	public static HRLogicCombat GetInstance(){
		if(mInstance == null){
			mInstance = InstanceLogic<HRLogicCombat>();
		}
		return mInstance;
	}
	protected override void OnRegesterNotification(){
		base.OnRegesterNotification();
		// The observer is registered under the handler's method name, the same name carried by the
		// MessageData.
		NotificationCenter.DefaultCenter().AddObserver(this, "ProcessCombatPeopleBegin");
	}
	/// <summary>
	/// 多人副本战斗开始 a副本ID b队伍ID c战斗类型 d附加数据
	/// </summary>
	public void SendCombatPeopleBegin(int dulipId, int rankId, COMBATTYPE type, string extra){
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("a", dulipId.ToString());
		dictionary.Add("b", rankId.ToString());
		// ToString sends the enum member's name, not its number.
		dictionary.Add("c", type.ToString());
		dictionary.Add("d", extra);
		string jsonData = PublicFunction.TransToJson(dictionary);
		NotificationCenter.DefaultCenter().PostNotification(this, "SendPhpMessage", new MessageData(SERVERMESSAGE.G_COMBAT_PEOPLE_BEGIN, "ProcessCombatPeopleBegin", jsonData, false));
	}
	/// <summary>
	/// 战斗场景收ReturnCombatPeopleBegin
	/// </summary>
	private void ProcessCombatPeopleBegin(Notification ev){
		NotificationCenter.DefaultCenter().PostNotification(this, "ReturnCombatPeopleBegin", ev.data);
	}
}
