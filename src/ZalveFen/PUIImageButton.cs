/*
 * Stores which of two states, Normal or Downed, a button is in.
 */
using UnityEngine;
namespace ZalveFen {
	/// <summary>
	/// 图片按钮：普通或按下状态
	/// </summary>
	public class PUIImageButton : MonoBehaviour {
		public enum BTNTYPE {
			Normal,
			Downed
		}
		public BTNTYPE currentType = BTNTYPE.Normal;
	}
}
