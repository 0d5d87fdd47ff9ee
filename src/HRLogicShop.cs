/// <summary>
/// 商城逻辑：VIP商城打开时显示的页
/// </summary>
public class HRLogicShop : GTLogic {
	private static HRLogicShop mInstance = null;
	public static HRLogicShop GetInstance(){
		if(mInstance == null){
			mInstance = InstanceLogic<HRLogicShop>();
		}
		return mInstance;
	}
	/// <summary>
	/// Page index for the VIP shop; starts at 0 and changes only through SetShopShowScenc.
	/// </summary>
	private int mShopShowScene = 0;
	public void SetShopShowScenc(int page){
		mShopShowScene = page;
	}
	public int GetShopShowScenc(){
		return mShopShowScene;
	}
}
