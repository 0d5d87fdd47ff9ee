/*
 * Lazily created singleton that lists the open scenes: ShowScene makes a GameObject named after
 * the type, adds the scene component and records it, and a PanelScene destroys every listed scene
 * first. DestoryScene acts only on scenes still in the list, so null or a second call does
 * nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 管理打开的Scene
/// </summary>
public class GTSceneManager {
	private static GTSceneManager mInstance = null;
	public static GTSceneManager GetInstance(){
		if(mInstance == null){
			mInstance = new GTSceneManager();
		}
		return mInstance;
	}
	private List<GTScene> mListScene = new List<GTScene>();

	public GTScene ShowScene(Type type, PANELTYPE panelType){
		return ShowScene(type, null, panelType);
	}
	/// <summary>
	/// 创建Scene的GameObject并挂上组件；整屏场景替换已打开的场景
	/// </summary>
	public GTScene ShowScene(Type type, GTScene parent, PANELTYPE panelType){
		if(panelType == PANELTYPE.PanelScene){
			// Iterates a copy because DestoryScene removes entries from the list.
			foreach(GTScene scene in mListScene.ToArray()){
				DestoryScene(scene);
			}
		}
		GTScene ret = (GTScene)new GameObject(type.Name).AddComponent(type);
		mListScene.Add(ret);
		return ret;
	}
	public void DestoryScene(GTScene scene){
		if(scene != null && mListScene.Remove(scene)){
			UnityEngine.Object.Destroy(scene.gameObject);
		}
	}
	public GTScene GetGTSceneByType(Type type){
		return mListScene.Find(scene => scene.GetType() == type);
	}
	/// <summary>
	/// 当前打开的Scene
	/// </summary>
	public List<GTScene> GetOpenScenes(){
		return new List<GTScene>(mListScene);
	}
}
