/// <summary>
/// 邀请玩家界面
/// </summary>
public class HRSceneInvitedPlayers : GTScene {
}
