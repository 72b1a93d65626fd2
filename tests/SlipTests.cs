/*
 * Tests for assorted behaviours: first-run sound and its switch, the Crusher's motion, the stored
 * stage total and its leaderboard report, level progression, and the HoleWall's circular motion.
 * The Crusher and HoleWall tests build their objects by hand and step frames, measuring positions
 * as they go instead of loading a scene.
 */
using UnityEngine;
using Xunit;

public class SlipTests : GameTest
{
	[Fact]
	public void AFirstRunIsAudibleAndTheMenuOffersSoundOffThenOneSwitchMutes()
	{
		Load("MainMenu");
		Frame();
		// On a first run the volume is 1 and the menu offers the sound-off button. One
		// SwitchSounds mutes and swaps the two buttons.
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(Find("SoundOffButton").activeSelf);
		Assert.False(Find("SoundOnButton").activeSelf);
		Do("tap MenuMethods SwitchSounds");
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Find("SoundOnButton").activeSelf);
		Assert.False(Find("SoundOffButton").activeSelf);
	}

	[Fact]
	public void TheCrusherClosesUnderTwoAndAHalfAndOpensAgain()
	{
		// The Player-tagged object at the origin is 5 from the crusher, inside its trigger
		// distance of 10.
		Scenes.Make("Player").tag = "Player";
		GameObject crusher = Scenes.Make("Crusher", null, 0, 0, 5);
		Crusher script = Scenes.Add<Crusher>(crusher);
		script.m_crusherTop = Scenes.Make("Top", crusher, 0, 6, 0);
		script.m_crusherBottom = Scenes.Make("Bottom", crusher);
		script.m_crusherSpeed = 10;
		script.m_triggerDistance = 10;
		// Top starts 6 above bottom. Over 220 frames the smallest gap must fall below 2.5, and
		// after that the gap must reopen past 5.9 while the bottom stays above -0.1.
		float closest = 6, widest = 0;
		for (int i = 0; i < 220; i++)
		{
			Frame();
			float gap = Vector3.Distance(script.m_crusherTop.transform.position, script.m_crusherBottom.transform.position);
			closest = Mathf.Min(closest, gap);
			if (closest < 2.5f)
				widest = Mathf.Max(widest, gap);
		}
		Assert.True(closest < 2.5f);
		Assert.True(widest > 5.9f);
		Assert.True(script.m_crusherBottom.transform.position.y > -0.1f);
	}

	[Fact]
	public void ABetterStageTotalReplacesTheStoredOneAndIsReported()
	{
		Load("MainMenu");
		Frame();
		// The second pass, at 20 s per level, must replace the first, at 21 s. The stored total is
		// the per-level time, and the board score is 21 times it: 441, then 420.
		foreach (float time in new[] { 21f, 20f })
		{
			for (int level = 0; level < 21; level++)
			{
				StageController.Instance.SetCurrentLevelPlaying(level);
				StageController.Instance.SetBestTime(time);
			}
			StageController.Instance.SetStageBest();
			Assert.Equal(time, PlayerPrefs.GetFloat("PlayerTotalCityScore"), 3);
			AndroidJavaObject board = new OpenFeintFacade().GetHighScoresFromLeaderBoardId("946846");
			Assert.Equal((long)(time * 21), board.Call<AndroidJavaObject>("get", 0).Get<long>("score"));
		}
	}

	[Fact]
	public void NextLevelGoesOnToTheLastLevelThenWraps()
	{
		// NextLevel from 17 moves to 18 and unlocks it, and from 20, the last level, it wraps to
		// 0.
		StageController.Instance.SetCurrentLevelPlaying(17);
		StageController.Instance.NextLevel();
		Assert.Equal(18, StageController.Instance.CurrentLevel);
		Assert.True(StageController.Instance.IsLevelUnlocked(0, 18));
		StageController.Instance.SetCurrentLevelPlaying(20);
		StageController.Instance.NextLevel();
		Assert.Equal(0, StageController.Instance.CurrentLevel);
	}

	[Fact]
	public void TheHoleWallIsBackWhereItStartedAfterWholeTurnsLongPast360()
	{
		GameObject wall = Scenes.Make("HoleWall", null, 1, 2, 3);
		HoleWallScript script = Scenes.Add<HoleWallScript>(wall);
		script.m_moving = true;
		// With m_moveSpeed of 2π over 3600 frames, the wall turns far past 360 degrees, yet it
		// must end within 0.05 of its start at (1, 2, 3).
		script.m_moveSpeed = 2 * Mathf.PI;
		for (int i = 0; i < 60 * 60; i++)
			Frame();
		Assert.True(Vector3.Distance(new Vector3(1, 2, 3), wall.transform.position) < 0.05f);
	}
}
