using UnityEngine;
/// <summary>
/// 逻辑类基类
/// 每个逻辑单例挂在自己的GameObject上，创建时注册它的消息
/// </summary>
public class GTLogic : MonoBehaviour {
	public bool DebugLogSwitch = false;

	/// <summary>
	/// 创建逻辑单例并注册消息
	/// </summary>
	protected static T InstanceLogic<T>() where T : GTLogic {
		T logic = new GameObject(typeof(T).Name).AddComponent<T>();
		logic.OnRegesterNotification();
		return logic;
	}
	/// <summary>
	/// 清理数据
	/// </summary>
	protected virtual void OnClearData(){
	}
	/// <summary>
	/// 注册消息
	/// </summary>
	protected virtual void OnRegesterNotification(){
	}
}
