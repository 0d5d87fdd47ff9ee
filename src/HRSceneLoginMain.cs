/// <summary>
/// 登录主界面（选择服务器）
/// </summary>
public class HRSceneLoginMain : GTScene {
}
