/// <summary>
/// 消息中心发出的消息
/// </summary>
public class Notification {
	/// <summary>
	/// Handed to each observer method: poster, message name and payload.
	/// </summary>
	public object sender;
	public string name;
	public object data;
	public Notification(object sender, string name, object data){
		this.sender = sender;
		this.name = name;
		this.data = data;
	}
}
