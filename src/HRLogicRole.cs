/*
 * Singleton holding the logged-in role's data; it starts as a new MainRoleData and the login reply
 * replaces it whole through SetMainRoleData.
 */
using PublicClass;
/// <summary>
/// 角色逻辑：登录角色的数据
/// </summary>
public class HRLogicRole : GTLogic {
	private static HRLogicRole mInstance = null;
	public static HRLogicRole GetInstance(){
		if(mInstance == null){
			mInstance = InstanceLogic<HRLogicRole>();
		}
		return mInstance;
	}
	private MainRoleData mMainRoleData = new MainRoleData();				// 未登录时RoleId为0
	public MainRoleData GetMainRoleData(){
		return mMainRoleData;
	}
	public void SetMainRoleData(MainRoleData data){
		mMainRoleData = data;
	}
}
