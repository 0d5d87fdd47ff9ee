/// <summary>
/// VIP商城界面
/// </summary>
public class HRSceneVip : GTScene {
}
