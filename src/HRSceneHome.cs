/// <summary>
/// 主城界面
/// </summary>
public class HRSceneHome : GTScene {
}
