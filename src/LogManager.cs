/*
 * Writes a Unity debug log line prefixed with the sender's type name.
 */
using UnityEngine;
/// <summary>
/// 日志
/// </summary>
public class LogManager {
	public static void Log(object sender, string message){
		Debug.Log("[" + sender.GetType().Name + "] " + message);
	}
}
