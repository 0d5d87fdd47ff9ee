/// <summary>
/// 队伍次序调整界面
/// </summary>
public class HRSceneSequencePlayers : GTScene {
}
