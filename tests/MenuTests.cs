/*
 * Plays the level-end and shop panels through taps on PanalMethods and answers to dialogues. The
 * tests check scene changes, StageController progress, skip counts and coins. Level(n) takes a
 * zero-based level, marks it as playing and loads scene City(n + 1), so Level(20) loads City21 and
 * Level(2) loads City3.
 */
using DallaVo;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static void Level(int level)
	{
		StageController.Instance.SetCurrentLevelPlaying(level);
		StageController.Instance.SetSceneToLoad("City" + (level + 1));
		Load("City" + (level + 1));
		// The short wait lets the freshly loaded level run its first scripts before taps are sent.
		Do("wait 0.1");
	}

	[Fact]
	public void NextLevelLoadsTheNextOneAndAfterTheLastBringsInChangeStage()
	{
		Level(0);
		Do("tap PanalMethods NextLevel", "wait 0.1");
		Assert.Equal("City2", EngineHost.sceneName);
		Assert.Equal(1, StageController.Instance.CurrentLevel);
		// Level index 20 is treated as the stage's last, so NextLevel opens the ChangeStage panel
		// instead of loading a scene.
		Level(20);
		Do("tap PanalMethods NextLevel");
		Assert.Equal("ChangeStage", Panel());
	}

	[Fact]
	public void GoToNextStageOpensTheNextStageOrTheMenuAfterTheLast()
	{
		Level(20);
		Do("tap PanalMethods GoToNextStage", "wait 0.1");
		Assert.Equal("Jungle1", EngineHost.sceneName);
		Assert.True(StageController.Instance.IsStageUnlocked(1));
		Assert.Equal(1, StageController.Instance.CurrentStage);
		// With stage 2 as the current stage, GoToNextStage falls back to the main menu.
		StageController.Instance.CurrentStage = 2;
		Level(0);
		Do("tap PanalMethods GoToNextStage", "wait 0.1");
		Assert.Equal("MainMenu", EngineHost.sceneName);
	}

	[Fact]
	public void TryAgainPauseCloseBackAndMainMenu()
	{
		Level(2);
		Do("tap PanalMethods Pause");
		// Pause stops game time, and Unpause brings the time scale back to 1.
		Assert.Equal(0f, Time.timeScale);
		Do("tap PanalMethods Unpause", "tap PanalMethods CloseButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("LosePanal", Panel());
		// The win flag decides which panel BackButton returns to.
		Copter.WinScreen = true;
		Do("tap PanalMethods BackButton");
		Assert.Equal("WinPanal", Panel());
		Do("tap PanalMethods TryAgain", "wait 0.1");
		Assert.Equal("City3", EngineHost.sceneName);
		Do("tap PanalMethods MainMenu", "wait 0.1");
		Assert.Equal("MainMenu", EngineHost.sceneName);
	}

	[Fact]
	public void ASkipUsesOneUnlocksAndLoadsTheNextLevel()
	{
		Level(0);
		// A fresh run starts with 3 skips; using one leaves 2 and unlocks level index 1.
		Assert.Equal("3", Get<SpriteText>("SkipCount").Text);
		Assert.Contains("Would you like to use a skip? You have 3 remaining.", Printed(() => Do("tap PanalMethods SkipLevel")));
		Do("answer Skip level", "wait 0.1");
		Assert.Equal(2, SkipController.Instance.NumSkips);
		Assert.True(StageController.Instance.IsLevelUnlocked(0, 1));
		Assert.Equal("City2", EngineHost.sceneName);
		Assert.True(Find("ShowSkips").activeSelf);
		// Level 2 is unlocked by hand, so on level index 1 the skip offer is hidden and the next
		// level button shows.
		StageController.Instance.UnlockLevel(0, 2);
		Level(1);
		Assert.False(Find("ShowSkips").activeSelf);
		Assert.True(Find("NextLevelButton").renderer.enabled);
	}

	[Fact]
	public void WithNoSkipsLeftTenAreOfferedAndBillingAnswersUnpaid()
	{
		StartApp();
		SkipController.Instance.NumSkips = 0;
		Level(0);
		Assert.True(Find("ShowSkips").activeSelf);
		string printed = Printed(() => Do("tap PanalMethods SkipLevel", "answer Continue", "wait 0.1"));
		Assert.Contains("Purchase 10 Skips?", printed);
		Assert.Contains("[Billing] purchase 10skips", printed);
		Assert.Contains("Purchase failed!", printed);
		Assert.Equal(0, SkipController.Instance.NumSkips);
		Assert.Equal("City1", EngineHost.sceneName);
	}

	[Fact]
	public void TheBubbleShieldIsBoughtWithFourHundredCoins()
	{
		// 300 coins are short of the 400 the shield costs, so the buy is refused and leads to the
		// coin shop.
		CurrencyManager.AddCurrency(300);
		Level(0);
		Do("tap PanalMethods BringinBubble");
		Assert.Equal("BuyBubble", Panel());
		Assert.Equal("300", Get<SpriteText>("Account").Text);
		Assert.Contains("Not enough coins", Printed(() => Do("tap PanalMethods BuyBubble")));
		Do("answer Buy coins");
		Assert.Equal("CoinShop", Panel());
		Assert.True(Find("BuyBubbleButton").activeSelf);
		// 300 + 150 = 450, so buying leaves 50. The panel then returns to the lose panel and the
		// buy button is hidden.
		CurrencyManager.AddCurrency(150);
		Do("tap PanalMethods BuyBubble");
		Assert.True(ShopController.Instance.purchasedItem("BubbleShield").purchased);
		Assert.Equal(50, CurrencyManager.GetCurrency());
		Assert.Equal("LosePanal", Panel());
		Assert.False(Find("BuyBubbleButton").activeSelf);
	}
}
