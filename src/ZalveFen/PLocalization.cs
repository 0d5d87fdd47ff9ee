/*
 * Loads the Localization text asset on the first Localize call into a key-to-text table and
 * answers all later lookups from it.
 */
using System.Collections.Generic;
using UnityEngine;
namespace ZalveFen {
	/// <summary>
	/// 本地化文字表 Resources/Localization.txt，每行 key=文字
	/// </summary>
	public class PLocalization {
		private static Dictionary<string, string> mTable = null;
		/// <summary>
		/// 表中没有的key原样返回
		/// </summary>
		public static string Localize(string key){
			if(mTable == null){
				mTable = new Dictionary<string, string>();
				TextAsset asset = Resources.Load("Localization") as TextAsset;
				foreach(string line in asset.text.Split('\n')){
					// Splits only at the first '=', so text may contain '='; a trailing CR is
					// trimmed, lines without '=' are skipped, and a later duplicate key wins.
					string[] pair = line.TrimEnd('\r').Split(new char[]{'='}, 2);
					if(pair.Length == 2){
						mTable[pair[0]] = pair[1];
					}
				}
			}
			string value;
			return mTable.TryGetValue(key, out value) ? value : key;
		}
	}
}
