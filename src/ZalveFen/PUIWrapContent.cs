/*
 * Simple list builder: child 0 is kept as a hidden row template, and Reset clones it once for each
 * index from first to maxNum minus one, naming each clone by its index and placing it itemHeight
 * lower per index. Later resets reuse rows found by name, and every shown row is passed to
 * updateItemCallback to fill. Clicks on any collider in a cloned row go to clickCallback.
 */
using UnityEngine;
namespace ZalveFen {
	/// <summary>
	/// 列表：第一个子物体是行模板，每行以序号命名，行内按钮的点击交给clickCallback
	/// </summary>
	public class PUIWrapContent : MonoBehaviour {
		public delegate void OnInitializeItem(GameObject item, int index);
		public int first = 0;
		public int maxNum = 0;
		public float itemHeight = 100f;
		public OnInitializeItem updateItemCallback;
		public UIEventListener.VoidDelegate clickCallback;
		private GameObject mTemplate = null;

		/// <summary>
		/// 按first和maxNum重建各行，多余的行隐藏
		/// </summary>
		public void Reset(bool keepPosition){
			if(mTemplate == null){
				// The template is taken on the first Reset only, so the object must have at least
				// one child by then.
				mTemplate = transform.GetChild(0).gameObject;
				mTemplate.SetActive(false);
			}
			// Hides every row first, so rows past a smaller maxNum stay hidden.
			for(int i = 1; i < transform.childCount; i++){
				transform.GetChild(i).gameObject.SetActive(false);
			}
			for(int i = first; i < maxNum; i++){
				Transform row = FindRow(i);
				if(row == null){
					row = (Object.Instantiate(mTemplate) as GameObject).transform;
					row.name = i.ToString();
					row.parent = transform;
					// Example: with the template at y 0 and height 100, index 3 sits at y -300;
					// the offset uses the absolute index, so with first 2 the top row sits at
					// -200.
					row.localPosition = new Vector3(mTemplate.transform.localPosition.x, mTemplate.transform.localPosition.y - itemHeight * i, 0);
					// Only newly cloned rows get click hooks; reused rows keep theirs.
					foreach(BoxCollider box in row.GetComponentsInChildren<BoxCollider>(true)){
						UIEventListener.Get(box.gameObject).onClick = ClickRow;
					}
				}
				row.gameObject.SetActive(true);
				if(updateItemCallback != null){
					updateItemCallback(row.gameObject, i);
				}
			}
		}
		/// <summary>
		/// 重新填充显示中的各行
		/// </summary>
		public void RefreshList(){
			// Fills only rows that already exist; indexes without a row need Reset.
			for(int i = first; i < maxNum; i++){
				Transform row = FindRow(i);
				if(row != null && updateItemCallback != null){
					updateItemCallback(row.gameObject, i);
				}
			}
		}
		private Transform FindRow(int index){
			for(int i = 1; i < transform.childCount; i++){
				if(transform.GetChild(i).name == index.ToString()){
					return transform.GetChild(i);
				}
			}
			return null;
		}
		private void ClickRow(GameObject click){
			if(clickCallback != null){
				clickCallback(click);
			}
		}
	}
}
