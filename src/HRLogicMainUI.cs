/*
 * Opens scenes and records the wanted look of the shared main-UI scene in dictionaries keyed by
 * node path under its mUI: visibility, label text, sprite name, collider enabled state and click
 * handler. Each setter stores its value and then calls RefreshPublicScene, which writes every
 * stored value onto the open HRScenePublicMainUI once it is loaded and otherwise does nothing, so
 * earlier settings are applied by a later refresh. Entries are never removed, so a node keeps its
 * last setting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 主界面逻辑：打开场景，保存公用主界面各部分的状态并由ShowPublicScene显示
/// </summary>
public class HRLogicMainUI : GTLogic {
	private static HRLogicMainUI mInstance = null;
	public static HRLogicMainUI GetInstance(){
		if(mInstance == null){
			mInstance = InstanceLogic<HRLogicMainUI>();
		}
		return mInstance;
	}
	private Dictionary<string, bool> mDicNodeState = new Dictionary<string, bool>();			// 节点路径 -> 是否显示
	private Dictionary<string, string> mDicNodeText = new Dictionary<string, string>();			// 节点路径 -> 文字
	private Dictionary<string, string> mDicNodeSprite = new Dictionary<string, string>();		// 节点路径 -> 精灵名
	private Dictionary<string, bool> mDicButtonEnable = new Dictionary<string, bool>();
	private Dictionary<string, UIEventListener.VoidDelegate> mDicButtonClick = new Dictionary<string, UIEventListener.VoidDelegate>();

	/// <summary>
	/// reuse时有同类型的场景就返回它；closeOthers关闭其他场景，公用主界面保留
	/// </summary>
	public GTScene MainShowScene(Type type, PANELTYPE panelType, bool reuse, GTScene parent = null, bool closeOthers = false){
		if(closeOthers){
			// GetOpenScenes returns a copy, so destroying scenes inside this loop is allowed;
			// scenes of the requested type and the public main UI stay open.
			foreach(GTScene scene in GTSceneManager.GetInstance().GetOpenScenes()){
				if(scene.GetType() != type && !(scene is HRScenePublicMainUI)){
					GTSceneManager.GetInstance().DestoryScene(scene);
				}
			}
		}
		// With reuse, the first open scene of exactly this type is returned as is and panelType is
		// ignored; without it a second instance opens even if one exists.
		GTScene ret = reuse ? GTSceneManager.GetInstance().GetGTSceneByType(type) : null;
		if(ret == null){
			// A PanelScene here still closes every scene, the public main UI included, because
			// ShowScene clears the whole list.
			ret = GTSceneManager.GetInstance().ShowScene(type, parent, panelType);
		}
		return ret;
	}
	public void SetHomeChatSceneState(bool flag){
		SetNodeState("Chat", flag);
	}
	public void SetHomeMailSceneState(bool flag){
		SetNodeState("BtnMail", flag);
	}
	public void SetBottomBtnState(bool flag){
		SetNodeState("BottomBtns", flag);
	}
	public void SetSpriteBlackState(bool flag){
		SetNodeState("SpriteBlack", flag);
	}
	public void SetSceneIsBigPanel(bool flag){
		SetNodeState("SpriteBigPanel", flag);
	}
	public void SetLeftRightArrowState(bool flag){
		SetNodeState("ArrowLeft", flag);
		SetNodeState("ArrowRight", flag);
	}
	/// <summary>
	/// 为null时隐藏滚动条
	/// </summary>
	public void SetScrollBarState(UIScrollView scrollView){
		SetNodeState("ScrollBar", scrollView != null);
	}
	public void SetTopLineState(bool flag){
		SetNodeState("TopLine", flag);
	}
	/// <summary>
	/// null或空字符串隐藏标题
	/// </summary>
	public void SetTopTitleState(string title){
		// The text is stored even when empty; refresh writes an empty string for null.
		mDicNodeText["TopTitle"] = title;
		SetNodeState("TopTitle", !string.IsNullOrEmpty(title));
	}
	public void SetBottomTextState(string text){
		mDicNodeText["BottomText"] = text;
		SetNodeState("BottomText", !string.IsNullOrEmpty(text));
	}
	public void SetBottomBtnLeftState(bool show, bool enable, string spriteName, UIEventListener.VoidDelegate click){
		SetButtonState("BtnBottomLeft", show, enable, spriteName, click);
	}
	public void SetBottomBtnRightState(bool show, bool enable, string spriteName, UIEventListener.VoidDelegate click){
		SetButtonState("BtnBottomRight", show, enable, spriteName, click);
	}
	public void SetBottomBtnCenterState(bool show, string text, UIEventListener.VoidDelegate click){
		mDicNodeText["BtnBottomCenter"] = text;
		// The center button is always enabled and records no sprite; its text goes to the first
		// UILabel under the node.
		SetButtonState("BtnBottomCenter", show, true, null, click);
	}
	/// <summary>
	/// 为null时隐藏顶部按钮
	/// </summary>
	public void SetTopButtonState(UIEventListener.VoidDelegate click){
		SetButtonState("BtnTop", click != null, true, null, click);
	}
	/// <summary>
	/// 打开公用主界面并显示保存的状态
	/// </summary>
	public void ShowPublicScene(){
		if(GTSceneManager.GetInstance().GetGTSceneByType(typeof(HRScenePublicMainUI)) == null){
			// PanelBoxNoEffect leaves other scenes open; the new scene has not loaded yet, so the
			// refresh below returns early and a later RefreshPublicScene applies the state.
			GTSceneManager.GetInstance().ShowScene(typeof(HRScenePublicMainUI), PANELTYPE.PanelBoxNoEffect);
		}
		RefreshPublicScene();
	}
	/// <summary>
	/// 公用主界面加载完成后把保存的状态应用到它的各节点
	/// </summary>
	public void RefreshPublicScene(){
		GTScene scene = GTSceneManager.GetInstance().GetGTSceneByType(typeof(HRScenePublicMainUI));
		if(scene == null || !scene.GetLoadOverFlag()){
			return;
		}
		foreach(KeyValuePair<string, bool> pair in mDicNodeState){
			PublicFunction.GetComponentByLocalPath<Transform>(scene.mUI, pair.Key).gameObject.SetActive(pair.Value);
		}
		foreach(KeyValuePair<string, string> pair in mDicNodeText){
			// The true argument includes inactive labels and the node itself, and the first one
			// found gets the text.
			PublicFunction.GetComponentByLocalPath<Transform>(scene.mUI, pair.Key).GetComponentsInChildren<UILabel>(true)[0].text = pair.Value ?? string.Empty;
		}
		foreach(KeyValuePair<string, string> pair in mDicNodeSprite){
			PublicFunction.GetComponentByLocalPath<UISprite>(scene.mUI, pair.Key).spriteName = pair.Value;
		}
		foreach(KeyValuePair<string, bool> pair in mDicButtonEnable){
			// Disabling the BoxCollider is what stops the button from taking clicks.
			PublicFunction.GetComponentByLocalPath<BoxCollider>(scene.mUI, pair.Key).enabled = pair.Value;
		}
		foreach(KeyValuePair<string, UIEventListener.VoidDelegate> pair in mDicButtonClick){
			// The click handler is replaced, not added to; a null entry clears it.
			UIEventListener.Get(PublicFunction.GetComponentByLocalPath<Transform>(scene.mUI, pair.Key).gameObject).onClick = pair.Value;
		}
	}
	private void SetNodeState(string path, bool flag){
		mDicNodeState[path] = flag;
		RefreshPublicScene();
	}
	private void SetButtonState(string path, bool show, bool enable, string spriteName, UIEventListener.VoidDelegate click){
		// A null sprite name keeps the last recorded sprite, so the center and top buttons never
		// record one.
		if(spriteName != null){
			mDicNodeSprite[path] = spriteName;
		}
		mDicButtonEnable[path] = enable;
		mDicButtonClick[path] = click;
		// Visibility is set last so its single refresh applies sprite, collider and click
		// together.
		SetNodeState(path, show);
	}
}
