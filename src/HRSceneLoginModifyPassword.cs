/// <summary>
/// 修改密码界面
/// </summary>
public class HRSceneLoginModifyPassword : GTScene {
}
