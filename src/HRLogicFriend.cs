/*
 * Singleton whose SetHeadSprite sets head_boy for Boy and head_girl for every other value, and
 * ignores a null sprite.
 */
using PublicClass;
/// <summary>
/// 好友逻辑
/// </summary>
public class HRLogicFriend : GTLogic {
	private static HRLogicFriend mInstance = null;
	public static HRLogicFriend GetInstance(){
		if(mInstance == null){
			mInstance = InstanceLogic<HRLogicFriend>();
		}
		return mInstance;
	}
	/// <summary>
	/// 按性别设置头像
	/// </summary>
	public void SetHeadSprite(UISprite sprite, ROLESEXTYPE sex){
		if(sprite != null){
			sprite.spriteName = sex == ROLESEXTYPE.Boy ? "head_boy" : "head_girl";
		}
	}
}
