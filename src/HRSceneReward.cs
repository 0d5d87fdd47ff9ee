/// <summary>
/// 奖励界面
/// </summary>
public class HRSceneReward : GTScene {
}
