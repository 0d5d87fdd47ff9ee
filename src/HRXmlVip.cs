/*
 * Caches two VIP tables on the first GetInstance call: Config/GiftPack rows become GiftPackData in
 * file order, and Config/ArmyCorpDuplicate rows are kept raw, keyed by Id. Duplicate lookups build
 * a fresh ArmyCorpDuplicateData on each call with only name and team size cap, while GetReward
 * splits the row's underscore-separated Reward field into one entry per item id.
 */
using System.Collections.Generic;
using PublicClass;
/// <summary>
/// VIP配置：神秘礼包 Config/GiftPack.xml，军团副本 Config/ArmyCorpDuplicate.xml
/// </summary>
public class HRXmlVip {
	private static HRXmlVip mInstance = null;
	public static HRXmlVip GetInstance(){
		if(mInstance == null){
			mInstance = new HRXmlVip();
			foreach(Dictionary<string, string> row in HRXmlTable.LoadRows("Config/GiftPack")){
				GiftPackData data = new GiftPackData();
				data.GoodsId = PublicFunction.GetIntFromDic(row, "GoodsId");
				data.GoodsNum = PublicFunction.GetIntFromDic(row, "GoodsNum");
				mInstance.mListGiftPack.Add(data);
			}
			foreach(Dictionary<string, string> row in HRXmlTable.LoadRows("Config/ArmyCorpDuplicate")){
				// A later row with the same Id replaces the earlier one.
				mInstance.mDicDuplicate[PublicFunction.GetIntFromDic(row, "Id")] = row;
			}
		}
		return mInstance;
	}
	private List<GiftPackData> mListGiftPack = new List<GiftPackData>();
	private Dictionary<int, Dictionary<string, string>> mDicDuplicate = new Dictionary<int, Dictionary<string, string>>();

	public List<GiftPackData> GetListData(){
		// Returns a new list, so adding or removing items leaves the cache unchanged; the
		// GiftPackData objects themselves are shared.
		return new List<GiftPackData>(mListGiftPack);
	}
	/// <summary>
	/// 军团副本配置（名称、队伍人数上限），没有时返回null
	/// </summary>
	public ArmyCorpDuplicateData GetArmyCorpDuplicatedataForid(int id){
		Dictionary<string, string> row;
		if(!mDicDuplicate.TryGetValue(id, out row)){
			return null;
		}
		ArmyCorpDuplicateData data = new ArmyCorpDuplicateData();
		data.RankDuplicaName = PublicFunction.GetStringFromDic(row, "Name");
		data.AllRankNum = PublicFunction.GetIntFromDic(row, "AllRankNum");
		return data;
	}
	/// <summary>
	/// 军团副本的通关奖励，每个奖励物品一项
	/// </summary>
	public List<ArmyCorpDuplicateData> GetReward(int id){
		// An unknown id returns an empty list, not null.
		List<ArmyCorpDuplicateData> ret = new List<ArmyCorpDuplicateData>();
		Dictionary<string, string> row;
		if(mDicDuplicate.TryGetValue(id, out row)){
			// Example: Reward "101_205" gives two entries with proprsID 101 and 205. An empty
			// Reward gives one entry with id 0, since splitting an empty string yields one empty
			// part.
			foreach(string rewardId in PublicFunction.GetStringFromDic(row, "Reward").Split('_')){
				ArmyCorpDuplicateData data = new ArmyCorpDuplicateData();
				int.TryParse(rewardId, out data.proprsID);
				ret.Add(data);
			}
		}
		return ret;
	}
}
