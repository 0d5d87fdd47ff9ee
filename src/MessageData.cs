/// <summary>
/// 发往服务器的消息：消息类型、返回处理函数名、Json数据、是否只收不发
/// </summary>
public class MessageData {
	/// <summary>
	/// Request for HRServerManager: Key becomes the form key, JsonData the json field, Function the
	/// reply handler name.
	/// </summary>
	public SERVERMESSAGE Key;
	public string Function;
	public string JsonData;
	public bool OnlyReceive;
	public MessageData(SERVERMESSAGE key, string function, string jsonData, bool onlyReceive){
		Key = key;
		Function = function;
		JsonData = jsonData;
		OnlyReceive = onlyReceive;
	}
}
