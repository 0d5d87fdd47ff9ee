using UnityEngine;
namespace ZalveFen {
	/// <summary>
	/// 输入框的语言组件
	/// </summary>
	public class PInputLanguage : MonoBehaviour {
		/// <summary>
		/// 清空同一物体上输入框的内容
		/// </summary>
		public void ResetInput(){
			UIInput input = GetComponent<UIInput>();
			if(input != null){
				input.value = string.Empty;
			}
		}
	}
}
