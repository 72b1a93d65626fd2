/*
 * Plays the menu, level select and City levels through key, touch and tap commands on the engine
 * host. The tests follow the copter's flight, crashes, landing and rewards, and the HUD, camera
 * and shadow that track it. Hazards and pickups are added with Thing inside the loaded level's
 * GameContainer. Records such as best time and stars are set on StageController before the scene
 * loads, so the scripts read them on start.
 */
using System.Collections.Generic;
using System.Linq;
using DallaVo;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	[Fact]
	public void TheMenuCopterFliesItsWaypointsInOrderAndStartsOverWithTheCameraBehind()
	{
		Load("MainMenu");
		Transform copter = Find("MenuCopter").transform;
		Vector3 start = copter.position;
		Transform[] points = { Find("Waypoint1").transform, Find("Waypoint2").transform, Find("Waypoint3").transform, Find("Waypoint4").transform };
		List<string> reached = new List<string>();
		for (int i = 0; i < 600; i++)
		{
			Frame();
			// Positions are compared exactly, so only frames where the copter sits exactly on the
			// start or on a waypoint are recorded.
			string at = copter.position.Equals(start) ? "start" : points.Where(p => p.position.Equals(copter.position)).Select(p => p.name).FirstOrDefault();
			if (at != null)
				reached.Add(at);
		}
		// The first five stops read Waypoint1, 2, 3, then the start and Waypoint1 again, so
		// Waypoint4 is not an exact stop before the loop.
		Assert.Equal(new[] { "Waypoint1", "Waypoint2", "Waypoint3", "start", "Waypoint1" }, reached.Take(5));
		Assert.True(Find("Main Camera").transform.position == copter.position + new Vector3(0, 3, -10));
		Assert.False(RenderSettings.fog);
	}

	[Fact]
	public void AnOpenStageBringsInItsLevelsAndALockedOneOffersTheUnlock()
	{
		StartApp();
		Do("tap PlayCity Play");
		Assert.Equal("LevelSelect", Panel());
		Assert.Equal("City", Get<PackedSprite>("StageName").CurrentAnim);
		Assert.False(Find("Stage1").transform.GetChild(1).renderer.enabled);
		Assert.True(Find("Stage2").transform.GetChild(1).renderer.enabled);
		string printed = Printed(() => Do("tap PlayJungle Play", "answer Unlock", "wait 0.1"));
		Assert.Equal(0, StageController.Instance.CurrentStage);
		Assert.Contains("This stage is locked!", printed);
		Assert.Contains("[Billing] purchase stagesunlocked", printed);
		Assert.Contains("Purchase failed!", printed);
		Assert.False(StageController.Instance.IsStageUnlocked(1));
	}

	[Fact]
	public void LevelButtonsShowTheirRecordsSwapToTimesAndStartTheLevel()
	{
		StartApp();
		StageController.Instance.SetBestTime(9.5f);
		StageController.Instance.SetNumStars(2);
		Do("tap PlayCity Play");
		Transform level = Find("Level1").transform;
		// Two stars set on the record show as Got, Got, None on the first level's three star
		// sprites.
		Assert.Equal(new[] { "Got", "Got", "None" }, Enumerable.Range(0, 3).Select(i => level.GetChild(i).GetComponent<PackedSprite>().CurrentAnim));
		Assert.False(level.GetChild(3).renderer.enabled);
		Assert.True(Get<SpriteText>("Number").renderer.enabled);
		Do("tap Levels ShowTime");
		Assert.True(level.GetChild(5).renderer.enabled);
		// The best time of 9.5 is shown with two decimals.
		Assert.Equal("9.50", level.GetChild(5).GetComponent<SpriteText>().Text);
		Assert.True(Find("Level2").transform.GetChild(3).renderer.enabled);
		string printed = Printed(() => Do("hold Level2 0.2"));
		// Holding the locked button for 0.2 s prints the alert once, not once per frame.
		Assert.Single(printed.Split('\n'), l => l.Contains("[Alert] This stage is locked!"));
		Do("answer Cancel", "hold Level1 0.1", "wait 0.1");
		Assert.Equal("City1", EngineHost.sceneName);
		Assert.Equal(0, StageController.Instance.CurrentLevel);
	}

	[Fact]
	public void LiftClimbsSteersEasesBackAndSinksWhileTheTimerRunsAfterLiftOff()
	{
		Load("City1");
		Do("wait 1");
		Vector3 pad = Copter.transform.position;
		Assert.Equal(0f, Copter.GetLevelTime());
		Do("hold space 0.6");
		// Lift climbs and also moves forward: more than 2 up and 2 along z in 0.6 s.
		Assert.True(Copter.transform.position.y > pad.y + 2 && Copter.transform.position.z > pad.z + 2);
		// The timer starts at lift-off, so it matches the hold to one decimal.
		Assert.Equal(0.6f, Copter.GetLevelTime(), 1);
		Do("hold space d 0.3");
		float sideways = Copter.GetHorizSpeed();
		Assert.True(sideways > 3 && Copter.transform.position.x > 0);
		Do("hold space 0.2");
		// Letting go of d keeps the lift on while the sideways speed falls.
		Assert.True(Copter.GetHorizSpeed() < sideways);
		float height = Copter.transform.position.y;
		Do("wait 0.5");
		Assert.True(Copter.transform.position.y < height);
	}

	[Fact]
	public void TheShadowCameraAndHudFollowTheCopter()
	{
		StageController.Instance.SetBestTime(7.25f);
		Load("City1");
		GameObject roof = Thing("Roof", "Roof", Find("GameContainer"), 10, 20, 0, 1);
		Do("wait 0.5", "hold space 0.6");
		Transform copter = Copter.transform, shadow = Find("Shadow(Clone)").transform;
		Assert.Equal(11, roof.layer);
		Assert.True(shadow.renderer.enabled);
		// The shadow stays at height 0.5. Its scale grows by 3 for each unit of the copter's
		// height above a base of 1.5, within 0.5.
		Assert.Equal(0.5f, shadow.position.y, 3);
		Assert.InRange(shadow.localScale.x, 1.5f + 3 * copter.position.y - 0.5f, 1.5f + 3 * copter.position.y + 0.5f);
		// The level camera keeps an exact offset of (0, 2.5, -7) from the copter.
		Assert.True(Find("Main Camera").transform.position == copter.position + new Vector3(0, 2.5f, -7));
		Assert.Equal("Time: " + Copter.GetLevelTimeString(), Get<SpriteText>("LevelTime").Text);
		Assert.Equal("7.25", Get<SpriteText>("BestTimeText").Text);
		Assert.Equal("Level: 1", Get<SpriteText>("LevelNumber").Text);
		// A crate on the floor just ahead of the copter hides the shadow once the copter is over
		// it.
		Thing("Crate", "Obsticle", Find("GameContainer"), 0, 0.5f, copter.position.z + 2, 2);
		Do("wait 0.3");
		Assert.False(shadow.renderer.enabled);
	}

	[Fact]
	public void TheSelectedCopterSetsSpeedAndPatternsAndTheSkinFollowsTheSetting()
	{
		PlayerPrefs.SetString("SelectedCopter", "CrazyCopter");
		PlayerPrefs.SetInt("SelectedSkin", 5);
		Load("City1");
		Frame();
		// CrazyCopter gives an acceleration of 13.5 and skin 5 gives the Heart texture. The
		// default copter gives 6 and the Defualt texture.
		Assert.Equal(13.5f, Copter.GetAccelSpeed());
		Assert.True(Find("agilityupgrade2").transform.GetChild(0).gameObject.activeSelf);
		Assert.False(Find("agilityupgrade1").transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal("Heart", Find("Model").renderer.material.mainTexture.name);
		PlayerPrefs.SetString("SelectedCopter", "DefualtCopter");
		PlayerPrefs.SetInt("SelectedSkin", 0);
		Load("City1");
		Frame();
		Assert.Equal(6f, Copter.GetAccelSpeed());
		Assert.False(Find("speedupgrade2").transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal("Defualt", Find("Model").renderer.material.mainTexture.name);
	}

	[Fact]
	public void TouchStripsOnAPhoneAndButtonsOnAWideScreen()
	{
		Load("City1");
		Do("wait 0.6");
		// A stationary touch at (790, 10) on the default screen starts lift. Ending it stops lift,
		// and a moved touch at (150, 10) steers right.
		Input.touches = new[] { new Touch { phase = TouchPhase.Stationary, position = new Vector2(790, 10) } };
		Frame();
		Frame();
		Assert.True(Copter.m_liftMove && Copter.GetLiftOff());
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(790, 10) } };
		Frame();
		Assert.False(Copter.m_liftMove);
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(150, 10) } };
		Frame();
		Assert.True(Copter.m_rightMove && !Copter.m_leftMove);
		// At 1280 wide the touch strips no longer steer; the on-screen buttons take over.
		Screen.width = 1280;
		Frame();
		Assert.False(Copter.m_rightMove);
		Do("hold space left button 0.1");
		Assert.True(Copter.m_leftMove && Copter.m_liftMove);
	}

	[Fact]
	public void AStarBoostsAndASecondStacks()
	{
		Load("City1");
		Thing("Star2", "Star", Find("GameContainer"), 0, 5, 14, 4);
		Do("wait 0.5");
		Hover(2);
		float picked = Time.time;
		Assert.True(Copter.GetBoosting());
		Assert.Null(Find("Star"));
		Hover(3);
		Assert.Null(Find("Star2"));
		// The second star, picked up later, keeps the boost on for more than 2.2 s after the
		// first.
		Assert.True(Time.time - picked > 2.2f && Copter.GetBoosting());
	}

	[Fact]
	public void HittingTheFloorAfterLiftOffCrashesAndTheLosePanelComesIn()
	{
		Load("City1");
		Do("wait 1");
		Assert.True(Copter.GetAlive());
		Do("hold space 0.4", "wait 1");
		Assert.False(Copter.GetAlive());
		// The lose panel does not come in at the crash itself. It appears within the next 3 s,
		// once the copter has settled.
		Assert.Null(Panel());
		Do("wait 3");
		Assert.True(Copter.rigidbody.IsSleeping());
		Assert.Equal("LosePanal", Panel());
		// The prop is detached from the copter when it crashes.
		Assert.Null(Find("Prop").transform.parent);
	}

	[Fact]
	public void HittingAnObstacleCrashes()
	{
		Load("City1");
		Thing("Wall", "Obsticle", Find("GameContainer"), 0, 4, 8, 6);
		Do("wait 0.5");
		Hover(3);
		Assert.False(Copter.GetAlive());
		Assert.NotNull(Find("Explosion1(Clone)"));
	}

	[Fact]
	public void LandingBringsInTheWinPanelRatesStarsPaysOverTheRecordAndUnlocksTheNextLevel()
	{
		StageController.Instance.SetBestTime(100f);
		StageController.Instance.SetCoinsEarnedRecord(50);
		Load("City1");
		FlyAndLand();
		Assert.Equal("WinPanal", Panel());
		// A best time of 100 is beaten, so the landing rates 3 stars and the record becomes this
		// run's time. Coins paid equal the 50 over the earlier record.
		Assert.Equal(3, StageController.Instance.GetCurrentStars());
		Assert.Equal(50, CurrencyManager.GetCurrency());
		Assert.Equal("50", Get<SpriteText>("CoinsEarned").Text);
		Assert.True(StageController.Instance.IsLevelUnlocked(0, 1));
		float time = Copter.GetLevelTime();
		Assert.Equal(time, StageController.Instance.GetCurrentBestTime());

		// NewRun forgets everything but the preferences, so the 50 coins from the first landing
		// are still counted.
		NewRun();
		StageController.Instance.SetCurrentLevelPlaying(5);
		StageController.Instance.SetBestTime(1f);
		Load("City6");
		FlyAndLand();
		Assert.Equal("WinPanal", Panel());
		Assert.Equal(1, StageController.Instance.GetCurrentStars());
		// On City6 the best time of 1 is not beaten. That gives 1 star, 25 more coins and an
		// unchanged record.
		Assert.Equal(25, CurrencyManager.GetCurrency() - 50);
		Assert.Equal(1f, StageController.Instance.GetCurrentBestTime());
	}

	[Fact]
	public void TheWinPanelShowsTheStarsOneByOne()
	{
		Load("City1");
		Do("wait 0.5");
		Hover(8);
		// Frames run one at a time, so the stars are checked from the first frame the win panel
		// shows.
		for (int i = 0; i < 600 && Panel() != "WinPanal"; i++)
			Frame();
		Renderer[] stars = { Find("StarOne").renderer, Find("StarTwo").renderer, Find("StarThree").renderer };
		Assert.DoesNotContain(stars, s => s.enabled);
		Do("wait 0.35");
		// The stars turn on one at a time, by 0.35, 0.85 and 1.35 s after the panel appears.
		Assert.Equal(new[] { true, false, false }, stars.Select(s => s.enabled));
		Do("wait 0.5");
		Assert.Equal(new[] { true, true, false }, stars.Select(s => s.enabled));
		Do("wait 0.5");
		Assert.Equal(new[] { true, true, true }, stars.Select(s => s.enabled));
		Assert.True(Find("EndSounds(Clone)").GetComponents<AudioSource>()[2].isPlaying);
	}
}
