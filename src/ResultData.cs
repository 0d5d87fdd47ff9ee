/// <summary>
/// 服务器返回的数据 Result为0表示成功
/// </summary>
public class ResultData {
	public int Result;
	public string JsonData;
	public string KeyMsg;
}
