namespace PublicClass {
	/// <summary>
	/// 每日任务
	/// </summary>
	public class DailyTasks {
	}
}
