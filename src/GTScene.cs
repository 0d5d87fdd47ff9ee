/*
 * Base for UI scenes: Start calls OnStart, then OnInitScenePath, where subclasses call
 * SetScenePath; when a path is set, the prefab is loaded from Resources without its extension and
 * instantiated as mUI under this object, then OnInitMsgData runs. On the first Update after
 * SetMsgOverFlag(true), OnInitSceneData runs once before OnUpdate, and GetLoadOverFlag is true
 * from then on. OnDestroy calls OnOnDestroy and removes the scene from NotificationCenter
 * observers.
 */
using System.IO;
using UnityEngine;
/// <summary>
/// Scene基类
/// Start: OnStart、OnInitScenePath、加载Prefab为子物体mUI、OnInitMsgData
/// SetMsgOverFlag(true)之后OnInitSceneData只执行一次
/// </summary>
public class GTScene : MonoBehaviour {
	public bool DebugLogSwitch = false;
	public GameObject mUI = null;
	private string mScenePath = null;
	private bool mMsgOverFlag = false;
	private bool mLoadOverFlag = false;
	private float mSecondTime = 0;

	void Start(){
		OnStart();
		OnInitScenePath();
		if(!string.IsNullOrEmpty(mScenePath)){
			// ChangeExtension with null strips the extension, "UI/Login.prefab" becomes
			// "UI/Login".
			Object prefab = Resources.Load(Path.ChangeExtension(mScenePath, null));
			if(prefab != null){
				mUI = Object.Instantiate(prefab) as GameObject;
				mUI.name = Path.GetFileNameWithoutExtension(mScenePath);
				mUI.transform.parent = transform;
			}else{
				Debug.LogError("Prefab not found: " + mScenePath);
			}
		}
		OnInitMsgData();
	}
	void Update(){
		if(mMsgOverFlag && !mLoadOverFlag){
			mLoadOverFlag = true;
			OnInitSceneData();
		}
		OnUpdate();
		mSecondTime += Time.deltaTime;
		if(mSecondTime >= 1){
			// Subtracting keeps the remainder: 0.7 s plus a 0.5 s frame gives 1.2, fires once and
			// keeps 0.2; a single 2.5 s frame still fires only once.
			mSecondTime -= 1;
			OnSecondUpdate();
		}
	}
	void LateUpdate(){
		OnLateUpdate();
	}
	void OnDestroy(){
		OnOnDestroy();
		NotificationCenter.DefaultCenter().RemoveObserver(this);
	}
	/// <summary>
	/// 所有控件点击的入口
	/// </summary>
	public void ClickUIButton(GameObject click){
		OnClickUIButton(click);
	}
	public bool GetLoadOverFlag(){
		return mLoadOverFlag;
	}
	protected void SetScenePath(string path){
		mScenePath = path;
	}
	protected void SetMsgOverFlag(bool flag){
		mMsgOverFlag = flag;
	}
	protected virtual void OnStart(){
	}
	protected virtual void OnOnDestroy(){
	}
	protected virtual void OnUpdate(){
	}
	protected virtual void OnLateUpdate(){
	}
	protected virtual void OnSecondUpdate(){
	}
	protected virtual void OnClickUIButton(GameObject click){
	}
	protected virtual void OnRefreshData(){
	}
	protected virtual void OnInitScenePath(){
	}
	protected virtual void OnInitMsgData(){
	}
	protected virtual void OnInitSceneData(){
	}
}
