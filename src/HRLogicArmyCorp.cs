/*
 * Singleton holding the player's own army-corp data, starting as an empty ArmyCorpData; a
 * successful login reply replaces it through SetSelfArmyCorpData.
 */
using PublicClass;
/// <summary>
/// 军团逻辑：自己所在军团的数据
/// </summary>
public class HRLogicArmyCorp : GTLogic {
	private static HRLogicArmyCorp mInstance = null;
	public static HRLogicArmyCorp GetInstance(){
		if(mInstance == null){
			mInstance = InstanceLogic<HRLogicArmyCorp>();
		}
		return mInstance;
	}
	private ArmyCorpData mSelfArmyCorpData = new ArmyCorpData();
	public ArmyCorpData GetSelfArmyCorpData(){
		return mSelfArmyCorpData;
	}
	public void SetSelfArmyCorpData(ArmyCorpData data){
		mSelfArmyCorpData = data;
	}
}
