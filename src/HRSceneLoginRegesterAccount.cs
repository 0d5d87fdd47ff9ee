/// <summary>
/// 注册账号界面
/// </summary>
public class HRSceneLoginRegesterAccount : GTScene {
}
