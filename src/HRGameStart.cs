/*
 * Creates the server manager, the mail, friend-mail and gift-pack logic singletons and
 * HRSceneManager before anything else, then opens the account login scene as a full-screen
 * PanelScene.
 */
using UnityEngine;
/// <summary>
/// 启动组件：宿主把它加到第一个GameObject上
/// 创建服务器连接和需要先监听消息的逻辑单例，然后打开账号登录界面
/// </summary>
public class HRGameStart : MonoBehaviour {
	void Start(){
		HRServerManager.GetInstance();
		HRLogicMail.GetInstance();
		HRLogicMailFriend.GetInstance();
		HRLogicGiftPack.GetInstance();
		HRSceneManager.GetInstance();
		GTSceneManager.GetInstance().ShowScene(typeof(HRSceneLoginSetAccount), PANELTYPE.PanelScene);
	}
}
