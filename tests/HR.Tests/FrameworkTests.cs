/*
 * Exercises the framework the game screens are built on: the order of scene loading, notification
 * dispatch by method name, a recycling list that names its rows by index, and helpers for JSON and
 * relative dates. Each test advances the game a set number of frames through Game, so every
 * assertion checks the state at that frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using ZalveFen;

public class FrameworkTests
{
	[Fact]
	public void ArmyTipsCloseButtonClosesTheScene()
	{
		Game.Start();
		HRScenesArmyTips scene = Game.Show<HRScenesArmyTips>();
		// Two frames let the scene load its prefab, so the click can find the close button under
		// it.
		Game.Frames(2);
		Game.Click("PaneArmyTips/BtnClose");
		Assert.Null(Game.Scene<HRScenesArmyTips>());
		// Assert.False on a Unity object uses its bool conversion, which is false once the object
		// is destroyed. This checks that the scene object itself is gone, not only that the
		// manager no longer lists it.
		Assert.False(scene);
	}

	/// <summary>
	/// Records the order in which the init hooks run. OnInitMsgData also logs whether mUI was
	/// already set. OnUpdate passes MsgOver on every frame, so the test decides when message
	/// loading is finished.
	/// </summary>
	private class OrderScene : GTScene
	{
		public List<string> Calls = new List<string>();
		public bool MsgOver;
		protected override void OnInitScenePath() { Calls.Add("path"); SetScenePath("UI/ArmyCorpDuplicate/PaneArmyTips.prefab"); }
		protected override void OnInitMsgData() { Calls.Add("msg " + (mUI != null)); }
		protected override void OnInitSceneData() { Calls.Add("data"); }
		protected override void OnUpdate() { SetMsgOverFlag(MsgOver); }
	}

	[Fact]
	public void SceneLoadsItsViewThenWaitsForMessagesBeforeItsDataOnce()
	{
		Game.Start();
		OrderScene scene = (OrderScene)GTSceneManager.GetInstance().ShowScene(typeof(OrderScene), PANELTYPE.PanelBox);
		Game.Frames(3);
		// Path comes first and message init runs after the view exists ("msg True"). Data init is
		// held back while the message flag is false.
		Assert.Equal(new[] { "path", "msg True" }, scene.Calls);
		Assert.False(scene.GetLoadOverFlag());
		scene.MsgOver = true;
		Game.Frames(3);
		// After MsgOver turns true, three frames are enough for data init to run, and the list
		// holds it only once.
		Assert.Equal(new[] { "path", "msg True", "data" }, scene.Calls);
		Assert.True(scene.GetLoadOverFlag());
		Assert.Equal("PaneArmyTips", scene.mUI.name);
	}

	/// <summary>
	/// Handle is private and takes a Notification. The test shows that AddObserver with the name
	/// "Handle" still reaches it, so dispatch finds the method by its name.
	/// </summary>
	private class Observer
	{
		public Notification Got;
		private void Handle(Notification ev) { Got = ev; }
	}

	[Fact]
	public void NotificationCallsPrivateHandlerAndIgnoresUnobservedNames()
	{
		Observer observer = new Observer();
		NotificationCenter.DefaultCenter().AddObserver(observer, "Handle");
		// A name that nobody observes, and a null name, must both leave Got null.
		NotificationCenter.DefaultCenter().PostNotification(this, "NobodyObservesThis", 1);
		NotificationCenter.DefaultCenter().PostNotification(this, null, 1);
		Assert.Null(observer.Got);
		NotificationCenter.DefaultCenter().PostNotification(this, "Handle", 7);
		Assert.Same(this, observer.Got.sender);
		Assert.Equal("Handle", observer.Got.name);
		Assert.Equal(7, observer.Got.data);
		// The default center is shared, so removing the observer keeps it out of later tests.
		NotificationCenter.DefaultCenter().RemoveObserver(observer);
	}

	[Fact]
	public void WrapContentNamesRowsByIndexAndSendsTheirClicks()
	{
		// Builds Items with one child, Item, which holds a clickable BtnAdd; Item is the row
		// template.
		GameObject list = new GameObject("Items");
		PUIWrapContent wrap = list.AddComponent<PUIWrapContent>();
		GameObject template = new GameObject("Item");
		template.transform.parent = list.transform;
		new GameObject("BtnAdd").AddComponent<BoxCollider>().transform.parent = template.transform;
		List<int> filled = new List<int>();
		GameObject clicked = null;
		wrap.maxNum = 3;
		wrap.updateItemCallback = (item, index) => filled.Add(index);
		wrap.clickCallback = go => clicked = go;
		wrap.Reset(false);
		// With maxNum 3, the reset fills indexes 0, 1 and 2. Child 2 of Items is named "1", so
		// each row is named by its data index and comes after the template at child 0.
		Assert.Equal(new[] { 0, 1, 2 }, filled);
		Transform row = list.transform.GetChild(2);
		Assert.Equal("1", row.name);
		Assert.True(UICamera.Click(row.GetChild(0).gameObject));
		Assert.Equal("1", clicked.transform.parent.name);
		// The template's own button does not click, so clickCallback fires only for generated
		// rows.
		Assert.False(UICamera.Click(template.transform.GetChild(0).gameObject));
		wrap.maxNum = 1;
		wrap.Reset(false);
		// Lowering maxNum to 1 and resetting deactivates the row for index 1; the same Transform
		// still exists.
		Assert.False(row.gameObject.activeSelf);
		UnityEngine.Object.Destroy(list);
	}

	[Fact]
	public void DecodeJsonReadsObjectsAndIndexedRows()
	{
		// A nested object comes back as its raw JSON text, and a number is read back through
		// GetIntFromDic. Input that is not JSON gives an empty dictionary.
		Dictionary<string, string> dic = PublicFunction.DecodeJson("{\"a\":\"x\",\"b\":3,\"c\":{\"d\":1}}");
		Assert.Equal("x", dic["a"]);
		Assert.Equal(3, PublicFunction.GetIntFromDic(dic, "b"));
		Assert.Equal("{\"d\":1}", dic["c"]);
		Assert.Empty(PublicFunction.DecodeJson("not json"));
		Dictionary<int, Dictionary<string, string>> rows;
		// The out overload reads both an object keyed "0", "1" and an array, indexing rows from 0.
		// Null input gives an empty result.
		PublicFunction.DecodeJson("{\"0\":{\"id\":\"5\"},\"1\":{\"id\":\"6\"}}", out rows);
		Assert.Equal("6", rows[1]["id"]);
		PublicFunction.DecodeJson("[{\"id\":7}]", out rows);
		Assert.Equal(7, PublicFunction.GetLongFromDic(rows[0], "id"));
		PublicFunction.DecodeJson(null, out rows);
		Assert.Empty(rows);
	}

	[Fact]
	public void DateDiffTellsTheLargestWholeUnit()
	{
		DateTime now = new DateTime(2026, 12, 14, 12, 0, 0);
		// 2.5 days back reports 2 days, so the unit is cut down to whole units. Ten seconds, under
		// a minute, gets the separate text asserted on the last line.
		Assert.Equal("2天前", PublicFunction.DateDiff(now.AddDays(-2.5), now));
		Assert.Equal("3小时前", PublicFunction.DateDiff(now.AddHours(-3), now));
		Assert.Equal("5分钟前", PublicFunction.DateDiff(now.AddMinutes(-5), now));
		Assert.Equal("刚刚", PublicFunction.DateDiff(now.AddSeconds(-10), now));
	}
}
