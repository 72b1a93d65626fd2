/*
 * Tests for the MainMenu shop: selecting owned items, buying locked ones with coins, falling back
 * to the coin shop, toggling upgrades, and paying for products through billing. Ownership and
 * selection are read from ShopController's purchasedItem flags and from the PlayerPrefs keys the
 * shop writes: SelectedCopter, SelectedSkin, SelectedAgility and SelectedSpeed. Billing products
 * are delivered only when IABAndroidManager.Answer reports succeeded. The last test also reads the
 * saved prefs file, located through the PLAYERPREFS_PATH environment variable.
 */
using System.IO;
using DallaVo;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// Owned and Selected read the item's flags at call time, so each check sees the latest shop
	/// state.
	/// </summary>
	static bool Owned(string item) { return ShopController.Instance.purchasedItem(item).purchased; }
	static bool Selected(string item) { return ShopController.Instance.purchasedItem(item).selected; }

	[Fact]
	public void AnOwnedCopterOrSkinTappedBecomesTheSelectedOne()
	{
		ShopController.Instance.purchasedItem("ProCopter").purchased = true;
		ShopController.Instance.purchasedItem("Bee").purchased = true;
		Load("MainMenu");
		Do("wait 0.1");
		// The default copter and the default skin start owned and selected without any setup.
		Assert.True(Owned("Defualt") && Owned("DefualtCopter") && Selected("Defualt") && Selected("DefualtCopter"));
		// Copters and skins are separate groups. Tapping ProCopter deselects only DefualtCopter,
		// tapping Bee deselects only Defualt, and the skin is saved by index, Bee being 1 and Camo
		// 2.
		Do("tap ProCopter BuyMenu", "tap Bee BuyMenu", "wait 0.1");
		Assert.Equal("ProCopter", PlayerPrefs.GetString("SelectedCopter"));
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedSkin"));
		Assert.False(Selected("DefualtCopter") || Selected("Defualt"));
		Assert.True(Selected("ProCopter") && Selected("Bee"));
		// The selected item's sprite plays its tick animation, and the deselected default's sprite
		// is hidden.
		Assert.Equal("tick", Find("ProCopter").GetComponentInChildren<PackedSprite>().CurrentAnim);
		Assert.False(Find("Defualt").GetComponentInChildren<PackedSprite>().renderer.enabled);
	}

	[Fact]
	public void ALockedItemBringsInTheBuyPanelAndIsBoughtWithEnoughCoins()
	{
		CurrencyManager.AddCurrency(700);
		Load("MainMenu");
		// Camo costs 500, so with 700 coins the buy panel shows price, description and balance,
		// and buying leaves 200.
		Do("wait 0.1", "tap Camo BuyMenu", "wait 0.1");
		Assert.Equal("Buy Panel", Panel());
		Assert.Equal("500", Get<SpriteText>("Price Label").Text);
		Assert.Equal("Camo for 500 coins", Get<SpriteText>("ProductDescription Label").Text);
		Assert.Equal("700", Get<SpriteText>("AccountsCoin Label").Text);
		// The buy panel shows the item through ItemSprite2 and the Product Title animation, with
		// ItemSprite hidden.
		Assert.Equal("0", Get<PackedSprite>("ItemSprite2").CurrentAnim);
		Assert.False(Find("ItemSprite").renderer.enabled);
		Assert.Equal("2", Get<PackedSprite>("Product Title").CurrentAnim);
		// Buying selects the item at once and returns to the Shop Panel.
		Do("tap Buy Panel BuyItem", "wait 0.1");
		Assert.True(Owned("Camo") && Selected("Camo") && !Selected("Defualt"));
		Assert.Equal(200, CurrencyManager.GetCurrency());
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedSkin"));
		Assert.Equal("Shop Panel", Panel());
	}

	[Fact]
	public void TooFewCoinsOfferTheCoinShop()
	{
		Load("MainMenu");
		Do("wait 0.1", "tap SuperCopter BuyMenu", "wait 0.1");
		// With no coins the purchase is refused with a prompt, and answering Buy coins opens the
		// CoinShop panel.
		Assert.Contains("Not enough coins", Printed(() => Do("tap Buy Panel BuyItem")));
		Assert.False(Owned("SuperCopter"));
		Do("answer Buy coins");
		Assert.Equal("CoinShop", Panel());
	}

	[Fact]
	public void UpgradesToggleInTheirGroup()
	{
		ShopController.Instance.purchasedItem("agilityupgrade1").purchased = true;
		ShopController.Instance.purchasedItem("speedupgrade1").purchased = true;
		Load("MainMenu");
		// Agility and speed are separate groups, so both can be selected at once. Tapping a
		// selected upgrade clears its key to an empty string, and tapping it again restores the
		// key.
		Do("wait 0.1", "tap agilityupgrade1 BuyMenu", "tap speedupgrade1 BuyMenu");
		Assert.Equal("agilityupgrade1", PlayerPrefs.GetString("SelectedAgility"));
		Assert.Equal("speedupgrade1", PlayerPrefs.GetString("SelectedSpeed"));
		Do("tap agilityupgrade1 BuyMenu");
		Assert.Equal("", PlayerPrefs.GetString("SelectedAgility"));
		Assert.Equal("speedupgrade1", PlayerPrefs.GetString("SelectedSpeed"));
		Do("tap agilityupgrade1 BuyMenu");
		Assert.Equal("agilityupgrade1", PlayerPrefs.GetString("SelectedAgility"));
	}

	[Fact]
	public void EachProductGoesToBillingWhichAnswersUnpaidAndOnlyAPaidAnswerDelivers()
	{
		StartApp();
		// Each tap passes its product id to billing. The answer here is a failure, so no coins are
		// added.
		string printed = Printed(() => Do("tap Coins10000 BuyMenu", "tap Coins75000 BuyMenu", "tap Coins200000 BuyMenu", "tap Coins1000000 BuyMenu", "wait 0.1"));
		foreach (string product in new[] { "10000coins", "75000coins", "200000coins", "1000000coins" })
			Assert.Contains("[Billing] purchase " + product, printed);
		Assert.Contains("Purchase failed!", printed);
		Assert.Equal(0, CurrencyManager.GetCurrency());
		// A cancelled or refunded answer prints a message and delivers nothing.
		Assert.Contains("Purchase cancelled", Printed(() => IABAndroidManager.Answer("cancelled", "1000000coins")));
		Assert.Contains("Purchase refunded", Printed(() => IABAndroidManager.Answer("refunded", "1000000coins")));

		// Each succeeded answer delivers by product: 1000000 coins, then 75000 more for 1075000,
		// 10 skips on top of 1 for 11, and stagesunlocked opening stage 2.
		IABAndroidManager.Answer("succeeded", "1000000coins");
		Assert.Equal(1000000, CurrencyManager.GetCurrency());
		PurchaseManager.Instance.Purchase("75000coins");
		IABAndroidManager.Answer("succeeded", "75000coins");
		Assert.Equal(1075000, CurrencyManager.GetCurrency());
		SkipController.Instance.NumSkips = 1;
		PurchaseManager.Instance.Purchase("10skips");
		IABAndroidManager.Answer("succeeded", "10skips");
		Assert.Equal(11, SkipController.Instance.NumSkips);
		PurchaseManager.Instance.Purchase("stagesunlocked");
		IABAndroidManager.Answer("succeeded", "stagesunlocked");
		Assert.True(StageController.Instance.IsStageUnlocked(2));
		// A repeated stagesunlocked answer still prints the product id. The saved stage string is
		// then checked in the prefs file itself, tab-separated from its key.
		Assert.Contains("stagesunlocked", Printed(() => IABAndroidManager.Answer("succeeded", "stagesunlocked")));
		Assert.Contains("StageController_StagesUnlocked\t11100", File.ReadAllText(System.Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")));
	}
}
