/// <summary>
/// 未知宝藏界面
/// </summary>
public class HRScenUnchartenTreaure : GTScene {
}
