namespace PublicClass {
	/// <summary>
	/// 军团副本：队伍、队员、副本配置和奖励共用
	/// </summary>
	public class ArmyCorpDuplicateData {
		public int Rankid;								// 队伍ID
		public string RankName;							// 队长名称
		public string RankDuplicaName;					// 副本名称
		public int RankNum;								// 队伍人数
		public int AllRankNum;							// 副本配置的队伍人数上限
		public int Isleader;							// 1队长
		public long RoleCreatID;						// 队伍创建者（队长）的角色ID
		public long RoleID;								// 队员角色ID
		public int RoleLevel;
		public int Sex;
		public int CombatNum;							// 战力
		public int proprsID;							// 奖励物品ID
	}
}
