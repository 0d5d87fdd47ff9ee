/// <summary>
/// 新手引导逻辑
/// </summary>
public class HRLogicNoviceGuide : GTLogic {
	private static HRLogicNoviceGuide mInstance = null;
	public static HRLogicNoviceGuide GetInstance(){
		if(mInstance == null){
			mInstance = InstanceLogic<HRLogicNoviceGuide>();
		}
		return mInstance;
	}
	/// <summary>
	/// 有新手引导显示时关闭它
	/// </summary>
	public void CloseNoviceGuide(){
		// GetGTSceneByType gives null when no guide is open and DestoryScene ignores null, so the
		// call then does nothing.
		GTSceneManager.GetInstance().DestoryScene(GTSceneManager.GetInstance().GetGTSceneByType(typeof(HRSceneNoviceGuide)));
	}
}
