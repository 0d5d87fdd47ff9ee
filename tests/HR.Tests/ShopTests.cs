/*
 * Checks two screens. The gift browsing screen has star tabs that refill one shared grid; the gift
 * bag screen has item tips and links to other screens. Cells are the direct children of Items,
 * inactive ones included, and Shown reads the first label of each active cell. So a tab switch
 * shows up as cells being shown or hidden.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PublicClass;
using Xunit;
using ZalveFen;

public class ShopTests
{
	private static Transform[] Cells() { return Game.Find("PanelMove/Items").GetComponentsInChildren<Transform>(true).Where(t => t.parent.name == "Items").ToArray(); }
	private static string[] Shown() { return Cells().Where(c => c.gameObject.activeSelf).Select(c => c.GetComponentsInChildren<UILabel>()[0].text).ToArray(); }
	/// <summary>
	/// A tab counts as pressed when its image button is in the Downed state.
	/// </summary>
	private static bool Pressed(string star) { return Game.Find("PanelBg/" + star).GetComponent<PUIImageButton>().currentType == PUIImageButton.BTNTYPE.Downed; }

	[Fact]
	public void StarTabsRefillTheGridAndPressOneTab()
	{
		Game.Start();
		Game.Show<HRSceneLookGift>();
		Game.Frames(3);
		// On open the five-star tab is pressed and shows its three gifts.
		Assert.Equal(new[] { "龙魂宝石", "赤兔马", "方天画戟" }, Shown());
		Assert.True(Pressed("BtnStar5"));
		Game.Click("BtnStar4");
		Assert.Equal(8, Shown().Length);
		Assert.True(Pressed("BtnStar4"));
		Assert.False(Pressed("BtnStar5"));
		Assert.Equal("quality_4", Game.Find("Items/0/SpriteQuality").GetComponent<UISprite>().spriteName);
		Game.Click("BtnStar3");
		Assert.Equal(new[] { "经验书", "金币袋" }, Shown());
		// Going from the eight-gift tab to a two-gift tab keeps all eight cells and hides six of
		// them.
		Assert.Equal(8, Cells().Length);
		Game.Click("BtnStar1");
		Assert.Equal(5, Shown().Length);
		List<IndianaDataTen> star1 = HRLogicMysteryShop.GetInstance().GetGiftLoolListStar1();
		// Padding the one-star list to 35 entries checks that a long list can be shown and then
		// swapped for a short one. The list belongs to the logic and is shared, so the padding
		// must be removed.
		star1.AddRange(Enumerable.Repeat(star1[0], 30));
		try
		{
			UICamera.Click(Game.Find("BtnStar1"));
			Game.Click("BtnStar3");
			Assert.Equal(new[] { "经验书", "金币袋" }, Shown());
		}
		finally { star1.RemoveRange(5, 30); }
		Game.Click("BtnClose");
		Assert.NotNull(Game.Scene<HRScenUnchartenTreaure>());
		Assert.Null(Game.Scene<HRSceneLookGift>());
	}

	[Fact]
	public void EmptyTwoStarListWarnsAndChangesNothing()
	{
		Game.Start();
		Game.Show<HRSceneLookGift>();
		Game.Frames(3);
		Game.Click("BtnStar2");
		// An empty tab warns, keeps the previous tab pressed and leaves the grid as it was.
		Assert.Contains("该星级暂无礼物", Game.Warnings());
		Assert.True(Pressed("BtnStar5"));
		Assert.Equal(3, Shown().Length);
		// This screen's close button is named "BtnCloes".
		Game.Click("BtnCloes");
		Assert.Null(Game.Scene<HRSceneLookGift>());
	}

	[Fact]
	public void GridPlacesCellsInRowsOfSix()
	{
		Game.Start();
		Game.Show<HRSceneLookGift>();
		Game.Frames(3);
		Game.Click("BtnStar4");
		Vector3[] at = Cells().Select(c => c.localPosition).ToArray();
		// Cells are 115 apart across and 143 apart down. Cell 5, at x 575, ends the first row, and
		// cell 6 starts the next row at x 0.
		Assert.Equal(new[] { 0f, 115f, 575f, 0f, 115f }, new[] { at[0].x, at[1].x, at[5].x, at[6].x, at[7].x });
		Assert.Equal(new[] { 0f, 0f, -143f, -143f }, new[] { at[0].y, at[5].y, at[6].y, at[7].y });
	}

	[Fact]
	public void GiftBagShowsFourPacksAndOpensTipsAndScreens()
	{
		Game.Start();
		Game.Show<HRSceneMysteryGiftBag>();
		Game.Frames(4);
		// Items are found by their item id, which is used as the object name.
		Assert.Equal("神秘宝箱（奖励）", Game.Text("24002/Name"));
		Assert.Equal("5", Game.Text("24001/Nums"));
		Assert.Equal("青铜剑", Game.Text("31001/Name"));
		Assert.Equal("1203", Game.Find("24003").GetComponent<UISprite>().spriteName);
		Assert.False(Game.Find("PanelGiftBag/N1").activeSelf);
		Game.Click("31001");
		Assert.Equal("青铜剑", Game.Text("PanelTips/LabelName"));
		Assert.Equal("1", Game.Text("PanelTips/LabelNum"));
		Game.Click("PanelTips/BtnClose");
		Game.Click("BtnGiftBag");
		Assert.NotNull(Game.Scene<HRSceneVip>());
		// The gift bag button opens the VIP screen at shop page 4 and closes the gift bag.
		Assert.Equal(4, HRLogicShop.GetInstance().GetShopShowScenc());
		Assert.Null(Game.Scene<HRSceneMysteryGiftBag>());
		Game.Click("PanelMainUI/BtnBottomLeft");
		Assert.NotNull(Game.Scene<HRSceneReward>());
		Game.Click("PanelMainUI/BtnBottomRight");
		Assert.NotNull(Game.Scene<HRSceneHome>());
		Assert.Null(Game.Scene<HRSceneReward>());
	}
}
