/*
 * Tests for ads, analytics, offer-wall coins, leaderboards, achievements and sharing, checked
 * through printed text and through static flags on AdMobAndroid, TapjoyAndroid and
 * OpenFeintFacade. Printed returns what was printed while its action ran, so most assertions look
 * for a tagged line such as [AdMob] or [Tapjoy]. Some tests call NewRun partway through and set a
 * PlayerPrefs key or flag before starting again, to check behaviour that depends on state at
 * start-up.
 */
using DallaVo;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
	[Fact]
	public void TheBannerIsShownAndRefreshedUntilAdsAreBought()
	{
		// With ads not bought, DestroyAd hides the banner. Opening the coin shop logs the press
		// and refreshes the banner, showing it again, and only the iPadAd sprite is enabled.
		StartApp();
		Do("tap MenuMethods DestroyAd");
		Assert.True(AdMobAndroid.bannerHidden);
		string printed = Printed(() => Do("tap MenuMethods PressedCoinShopMenu"));
		Assert.Contains("[Flurry] Pressed the coin shop button", printed);
		Assert.Contains("[AdMob] banner refreshed", printed);
		Assert.False(AdMobAndroid.bannerHidden || AdMobAndroid.bannerDestroyed);
		Assert.True(Find("iPadAd").renderer.enabled);
		Assert.False(Find("iPhoneAd").renderer.enabled);

		NewRun();
		// With BoughtAds saved before start-up, even CreateAd leaves the banner hidden and
		// destroyed.
		PlayerPrefs.SetString("BoughtAds", "1");
		StartApp();
		Do("tap MenuMethods CreateAd");
		Assert.True(AdMobAndroid.bannerHidden && AdMobAndroid.bannerDestroyed);
	}

	[Fact]
	public void OfferWallPointsBecomeCoinsOnceAndSavedPointsArePaidOnTheNextStart()
	{
		StartApp();
		Assert.Contains("[Tapjoy] offer wall shown", Printed(() => Do("tap Tapjoy ShowOffer")));
		// The first resume turns the 300 awarded points into 300 coins. The second resume adds
		// nothing, so points are paid once.
		TapjoyAndroid.Award(300);
		Assert.Contains("You've earnt coins!", Printed(() => Do("pause", "resume")));
		Assert.Equal(300, CurrencyManager.GetCurrency());
		Do("pause", "resume");
		Assert.Equal(300, CurrencyManager.GetCurrency());

		NewRun();
		// Points saved under TapJoySpend are paid when MainMenu starts, 300 plus 50 giving 350,
		// and the key is reset to 0.
		PlayerPrefs.SetInt("TapJoySpend", 50);
		Load("MainMenu");
		Assert.Contains("from previous tapjoy session", Printed(Frame));
		Assert.Equal(350, CurrencyManager.GetCurrency());
		Assert.Equal(0, PlayerPrefs.GetInt("TapJoySpend"));
	}

	[Fact]
	public void TheLeaderboardListsTheBoardsScoresAndItsArrowsStepClampAndHide()
	{
		Assert.DoesNotContain("Exception", Printed(StartApp));
		// The listed score is the reported score divided by 21, so 2100 shows as 100.00, and the
		// name is cut to ten characters.
		OpenFeintController.ReportScore(0, 2100f);
		Do("tap Leaderboards GetHighScores");
		UIScrollList list = Get<UIScrollList>("ScoreList");
		Assert.Single(list.items);
		Assert.Equal("LocalPlaye", list.items[0].GetTextElement("Name").Text);
		Assert.Equal("100.00", list.items[0].GetTextElement("Score").Text);
		Assert.False(Find("LeftArrow").activeSelf);
		// Moving to the next board empties the list and shows both arrows. The right arrow hides
		// at board 2, and three steps back stop at board 0, so the index stays within 0 to 2.
		Do("tap Leaderboards NextLeardboard");
		Assert.Empty(list.items);
		Assert.True(Find("LeftArrow").activeSelf && Find("RightArrow").activeSelf);
		Do("tap Leaderboards NextLeardboard", "tap Leaderboards NextLeardboard");
		Assert.Equal("2", Get<PackedSprite>("BoardStage").CurrentAnim);
		Assert.False(Find("RightArrow").activeSelf);
		Do("tap Leaderboards PrevLeaderboard", "tap Leaderboards PrevLeaderboard", "tap Leaderboards PrevLeaderboard");
		Assert.Equal("0", Get<PackedSprite>("BoardStage").CurrentAnim);
		Assert.False(Find("LeftArrow").activeSelf);
		Assert.Single(list.items);
	}

	[Fact]
	public void LandingTheLastLevelWithEveryLevelTimedReportsTheStageTotal()
	{
		StartApp();
		StageController.Instance.UnlockAllStages();
		for (int level = 0; level < 21; level++)
		{
			StageController.Instance.SetCurrentLevelPlaying(level);
			StageController.Instance.SetBestTime(10f);
		}
		Load("City21");
		FlyAndLand();
		Assert.Equal("WinPanal", Panel());
		Do("tap Leaderboards GetHighScores");
		// Twenty levels keep the 10 s set above and the last level holds whatever landing
		// recorded. The list shows the integer part of the total divided by 21, so a total of
		// 212.7 gives 212/21, shown as 10.10.
		float total = 200 + StageController.Instance.GetCurrentBestTime();
		Assert.Equal(string.Format("{0:f2}", (int)total / 21f), Get<UIScrollList>("ScoreList").items[0].GetTextElement("Score").Text);
	}

	[Fact]
	public void AchievementsDashboardAndAFailedSignIn()
	{
		StartApp();
		OpenFeintController feint = Get<OpenFeintController>("Leaderboards");
		// After UnlockAchievement(3), GetAchievements must report one unlocked and none locked.
		feint.UnlockAchievement(3);
		string printed = Printed(() =>
		{
			feint.IsAchievementUnlocked(3);
			feint.GetAchievements();
			Do("tap Leaderboards OpenDashboard");
		});
		Assert.Contains("Achievement 3 unlocked True", printed);
		Assert.Contains("You have 0 locked and 1 unlocked achivements", printed);
		Assert.Contains("[OpenFeint] dashboard", printed);

		NewRun();
		// With OpenFeintFacade.offline set, start-up cannot sign in and raises an alert asking the
		// player to log in.
		OpenFeintFacade.offline = true;
		Assert.Contains("[Alert] Error: Try logging into open feint", Printed(StartApp));
	}

	[Fact]
	public void EmailsCarryTheStageLevelAndTimeAndTheShareTextRefreshes()
	{
		// The best time set before loading City1 is the one quoted in the in-game email, as 12.5.
		StageController.Instance.SetBestTime(12.5f);
		Load("City1");
		Do("wait 0.1");
		string printed = Printed(() => Do("tap PanalMethods ShareIngameEmail"));
		Assert.Contains("[Flurry] Email share from in game", printed);
		Assert.Contains("I finished City Level 1 in 12.5!", printed);
		Load("MainMenu");
		Assert.Contains(CopyScript.menuEmailSubject, Printed(() => Do("tap Social MenuShareEmail")));
		Assert.Contains("to: support@games.example", Printed(() => Do("tap Social Feedback")));
		// MenuRefreshSpriteText puts the menu status into ShareText. GameRefreshSpriteText builds
		// the in-game line from the stage, level and time strings as passed.
		Do("tap Social MenuRefreshSpriteText");
		Assert.Equal(CopyScript.menuTwitterStatus, Get<SpriteText>("ShareText").Text);
		Get<SocialMediaScript>("Social").GameRefreshSpriteText("City", "2", "9.50");
		Assert.StartsWith("I completed City Level 2 in 9.50!", Get<SpriteText>("ShareText").Text);
	}
}
