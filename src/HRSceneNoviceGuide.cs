/// <summary>
/// 新手引导界面
/// </summary>
public class HRSceneNoviceGuide : GTScene {
}
