/*
 * Runs the launch scene, the loading scene and the loader script through the engine host. The
 * tests check which service containers appear, what is printed, whether the banner is hidden and
 * which scene follows. A saved "BoughtAds" value is the one input that changes what launch
 * creates.
 */
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
	[Fact]
	public void LaunchBringsUpTheServicesAndLoadsTheMenuThroughTheLoader()
	{
		// The console is captured while Launch loads and runs its first frame.
		string printed = Printed(() => { Load("Launch"); Frame(); });
		Assert.NotNull(Find("PurchaseManager_ClassContainer"));
		Assert.NotNull(Find("AdManager_ClassContainer"));
		Assert.Contains("[Flurry] session started", printed);
		while (EngineHost.sceneName == "Launch")
			Frame();
		// The hand-off from Launch comes between 0.1 and 0.15 seconds of game time.
		Assert.True(Time.time > 0.1f && Time.time < 0.15f);
		Assert.Equal("LoadLevelScene", EngineHost.sceneName);
		Frame();
		Assert.Equal("MainMenu", EngineHost.sceneName);
		Assert.True(AdMobAndroid.bannerHidden);
		Assert.NotNull(Find("AdManager_ClassContainer"));
	}

	[Fact]
	public void BoughtAdsMeansNoAdManager()
	{
		// Set only in memory, without Save, which is still what the game reads on this run.
		PlayerPrefs.SetString("BoughtAds", "1");
		Load("Launch");
		Frame();
		Assert.NotNull(Find("PurchaseManager_ClassContainer"));
		Assert.Null(Find("AdManager_ClassContainer"));
	}

	[Fact]
	public void LoadSceneLoadsTheNamedSceneAndResumesTheBanner()
	{
		StageController.Instance.SetSceneToLoad("City2");
		// The banner is hidden first, so the assertion below shows that the loading scene shows it
		// again.
		AdMobAndroid.hideBanner(true);
		Load("LoadLevelScene");
		Frame();
		Assert.Equal("City2", EngineHost.sceneName);
		Assert.False(AdMobAndroid.bannerHidden);
	}

	[Fact]
	public void LoadGameScriptLoadsItsSceneThenRemovesItself()
	{
		GameObject loader = Scenes.Make("Loader");
		Scenes.Add<LoadGameScript>(loader);
		Frame();
		Assert.Equal("MainMenu", EngineHost.sceneName);
		// The load takes effect at the end of the first frame. On the next frame the script
		// removes only itself and leaves its object alive.
		Frame();
		Assert.True(loader);
		Assert.Null(loader.GetComponent<LoadGameScript>());
	}
}
