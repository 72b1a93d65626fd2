/*
 * Compares the menu and level HUD layouts on a 1280 by 800 screen at 160 dpi against the default
 * screen. The tablet spreads the side buttons, lowers the top row and hides and halves the banner;
 * the phone keeps them as laid out.
 */
using UnityEngine;
using Xunit;

public class LayoutTests : GameTest
{
	[Fact]
	public void ATabletSpreadsTheHudAndHalvesTheBanner()
	{
		Screen.width = 1280;
		Screen.height = 800;
		Screen.dpi = 160;
		Load("MainMenu");
		Frame();
		Assert.Equal(new Vector3(-12, 0, 0), Find("LeftButtons").transform.localPosition);
		Assert.Equal(new Vector3(12, 0, 0), Find("RightButtons").transform.localPosition);
		// 800 × 200 / 1280 = 125, times 0.75 is 93.75, plus 8 gives 101.75.
		Assert.Equal(800 * 200f / 1280 * 0.75f + 8, Find("TopElements").transform.localPosition.y, 3);
		Assert.False(Find("AdBanner").renderer.enabled);
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), Find("AdBanner").transform.localScale);
		Load("City1");
		Frame();
		Assert.Equal(new Vector3(40, 40, 0), Get<BoxCollider>("left button").size);
		Assert.Equal(new Vector3(-12, -16, 0), Find("left button").transform.localPosition);
		Assert.Equal(new Vector3(0, 4, 0), Find("BestTimeText").transform.localPosition);
		// A HUDAlignment with only leftButtons set still places that group at -12 on its next
		// frame.
		HUDAlignment bare = Scenes.Add<HUDAlignment>(Scenes.Make("BareHud"));
		bare.leftButtons = Scenes.Make("BareLeft").transform;
		Frame();
		Assert.Equal(-12, bare.leftButtons.localPosition.x);
	}

	[Fact]
	public void APhoneKeepsTheHudAndTheBanner()
	{
		Load("MainMenu");
		Frame();
		Assert.Equal(Vector3.zero, Find("LeftButtons").transform.localPosition);
		Assert.True(Find("AdBanner").renderer.enabled);
		Assert.False(Find("iPhoneBanner").renderer.enabled);
		Assert.Equal(Vector3.one, Find("AdBanner").transform.localScale);
		// The default screen size counts as a phone, not a tablet.
		Assert.False(NPUtility.IsTablet());
	}
}
