/*
 * Process-wide message bus keyed by name. Observers register per name; posting looks on each
 * registered observer for a method of that name taking one Notification, searching its own type
 * and then its base types, non-public methods included, and invokes the first one found
 * synchronously. Observers without such a method are passed over silently.
 */
using System.Collections.Generic;
using System.Reflection;
/// <summary>
/// 消息中心
/// PostNotification立即调用每个观察者中与消息同名的方法（参数为Notification）
/// </summary>
public class NotificationCenter {
	private static NotificationCenter mInstance = null;
	public static NotificationCenter DefaultCenter(){
		if(mInstance == null){
			mInstance = new NotificationCenter();
		}
		return mInstance;
	}
	/// <summary>
	/// Name to observers in registration order; a list stays in the table even after it is emptied.
	/// </summary>
	private Dictionary<string, List<object>> mObservers = new Dictionary<string, List<object>>();

	public void AddObserver(object observer, string name){
		if(!mObservers.ContainsKey(name)){
			mObservers.Add(name, new List<object>());
		}
		// Adding the same observer twice for one name is ignored.
		if(!mObservers[name].Contains(observer)){
			mObservers[name].Add(observer);
		}
	}
	/// <summary>
	/// 移除观察者的所有消息
	/// </summary>
	public void RemoveObserver(object observer){
		foreach(List<object> list in mObservers.Values){
			list.Remove(observer);
		}
	}
	public void PostNotification(object sender, string name){
		PostNotification(sender, name, null);
	}
	/// <summary>
	/// 名称为空或无人观察的消息不做任何事
	/// </summary>
	public void PostNotification(object sender, string name, object data){
		if(name == null || !mObservers.ContainsKey(name)){
			return;
		}
		Notification notification = new Notification(sender, name, data);
		// Iterates over a copy, so handlers may add or remove observers during a post.
		foreach(object observer in mObservers[name].ToArray()){
			// DeclaredOnly plus the base-type walk finds private methods declared in a base class,
			// which one GetMethod call on the derived type would miss.
			for(System.Type type = observer.GetType(); type != null; type = type.BaseType){
				MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, new System.Type[]{typeof(Notification)}, null);
				if(method != null){
					method.Invoke(observer, new object[]{notification});
					break;
				}
			}
		}
	}
}
