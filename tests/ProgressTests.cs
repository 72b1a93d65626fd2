/*
 * Tests for saved progress and the small shared services: stage and level unlocks, per-level
 * records, coins, shop flags and skips kept in PlayerPrefs, plus the singleton bases, the frame
 * counter and NPConverter. Persistence is checked by calling PlayerPrefs.Save, then NewRun, then
 * reading the value back through the controller's Instance, so a value passes only if it comes
 * back from storage. Several tests pin limits: levels 0 to 20, UnlockAllStages opening three
 * stages, coins never going below zero and skips starting at three.
 */
using System;
using System.Collections;
using DallaVo;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
	[Fact]
	public void UnlocksAreReadBackOnTheNextRun()
	{
		// Each unlock is specific: opening stage 1 and level 4 of stage 1 leaves stage 2 and level
		// 5 shut.
		StageController.Instance.UnlockStage(1);
		StageController.Instance.UnlockLevel(1, 4);
		PlayerPrefs.Save();
		NewRun();
		Assert.True(StageController.Instance.IsStageUnlocked(1));
		Assert.False(StageController.Instance.IsStageUnlocked(2));
		Assert.True(StageController.Instance.IsLevelUnlocked(1, 4));
		Assert.False(StageController.Instance.IsLevelUnlocked(1, 5));
	}

	[Fact]
	public void ASavedStateOfTheWrongLengthFallsBackToTheFirstStageAndLevel()
	{
		// Both saved strings have only three characters, the wrong length, so the controller
		// treats only stage 0 and level 0 as unlocked.
		PlayerPrefs.SetString("StageController_StagesUnlocked", "111");
		PlayerPrefs.SetString("StageController_levelsUnlocked_stage0", "111");
		Assert.True(StageController.Instance.IsStageUnlocked(0));
		Assert.False(StageController.Instance.IsStageUnlocked(1));
		Assert.True(StageController.Instance.IsLevelUnlocked(0, 0));
		Assert.False(StageController.Instance.IsLevelUnlocked(0, 1));
		// Levels run from 0 to 20, so 21 is out of range and UnlockLevel throws a plain Exception.
		Assert.Throws<Exception>(() => StageController.Instance.UnlockLevel(0, 21));
	}

	[Fact]
	public void RecordsAreKeptPerStageAndLevel()
	{
		StageController stages = StageController.Instance;
		// Records go to the current stage and the current level. After switching CurrentStage to
		// 1, the reads come from other slots, which are still zero.
		stages.SetCurrentLevelPlaying(3);
		stages.SetBestTime(12.5f);
		stages.SetNumStars(2);
		stages.SetCoinsEarnedRecord(50);
		stages.CurrentStage = 1;
		Assert.Equal(0f, stages.GetCurrentBestTime());
		Assert.Equal(0, stages.GetCoinsEarnedRecord());
		stages.CurrentStage = 0;
		Assert.Equal(12.5f, stages.GetBestTime(3));
		Assert.Equal(0f, stages.GetBestTime(2));
		Assert.Equal(2, stages.GetLevelStars(3));
		Assert.Equal(50, stages.GetCoinsEarnedRecord());
		// ScoreController reads and writes the same records under the stage name City for stage 0,
		// so both controllers agree on a level's time and stars.
		Assert.Equal(12.5f, ScoreController.Instance.GetBestTime("City", 3));
		ScoreController.Instance.SetNumStars("City", 4, 3);
		Assert.Equal(3, stages.GetLevelStars(4));
	}

	[Fact]
	public void UnlockAllStagesOpensTheFirstThreeStagesAndTheirLevels()
	{
		// UnlockAllStages opens stages 0 to 2, including level 20 of each, and leaves stage 3
		// shut. The last check shows this survives a new run.
		StageController.Instance.UnlockAllStages();
		Assert.True(StageController.Instance.IsStageUnlocked(2));
		Assert.True(StageController.Instance.IsLevelUnlocked(2, 20));
		Assert.False(StageController.Instance.IsStageUnlocked(3));
		Assert.False(StageController.Instance.IsLevelUnlocked(3, 1));
		PlayerPrefs.Save();
		NewRun();
		Assert.True(StageController.Instance.IsLevelUnlocked(1, 20));
	}

	[Fact]
	public void CurrencyNeverGoesBelowZero()
	{
		// Removing 150 from 100 is refused, not clamped: the balance stays 100, and spending
		// exactly the balance is allowed.
		CurrencyManager.AddCurrency(100);
		CurrencyManager.RemoveCurrency(150);
		Assert.Equal(100, CurrencyManager.GetCurrency());
		Assert.False(CurrencyManager.CanSpendCurrency(101));
		Assert.True(CurrencyManager.CanSpendCurrency(100));
		CurrencyManager.RemoveCurrency(100);
		NewRun();
		Assert.Equal(0, CurrencyManager.GetCurrency());
	}

	[Fact]
	public void ShopItemsKeepPurchasedAndSelectedAcrossRuns()
	{
		// Purchased and selected persist separately, and an untouched item such as Camo stays
		// unbought.
		ShopController.Instance.purchasedItem("Bee").purchased = true;
		ShopController.Instance.purchasedItem("Bee").selected = true;
		PlayerPrefs.Save();
		NewRun();
		Assert.True(ShopController.Instance.purchasedItem("Bee").purchased);
		Assert.True(ShopController.Instance.purchasedItem("Bee").selected);
		Assert.False(ShopController.Instance.purchasedItem("Camo").purchased);
	}

	[Fact]
	public void SkipsStartAtThreeAreKeptAndTenMoreOnceBought()
	{
		// A fresh run has 3 skips, one UseSkip leaves 2 after a reload, and AddSkips adds 10 to
		// make 12.
		Assert.Equal(3, SkipController.Instance.NumSkips);
		PlayerPrefs.Save();
		NewRun();
		Assert.Equal(3, SkipController.Instance.NumSkips);
		SkipController.Instance.UseSkip();
		PlayerPrefs.Save();
		NewRun();
		Assert.Equal(2, SkipController.Instance.NumSkips);
		SkipController.Instance.AddSkips();
		Assert.Equal(12, SkipController.Instance.NumSkips);
	}

	/// <summary>
	/// Open has a public constructor, so reading its Instance throws a TypeInitializationException
	/// wrapping a TypeLoadException.
	/// </summary>
	class Open : SingletonBase<Open>
	{
		public Open() {}
	}

	[Fact]
	public void SingletonsNeedAPrivateConstructor()
	{
		Assert.Same(Singleton.Instance, Singleton.Instance);
		Exception e = Assert.Throws<TypeInitializationException>(() => Open.Instance);
		Assert.IsType<TypeLoadException>(e.InnerException);
	}

	[Fact]
	public void MonoBehaviourSingletonSurvivesASceneLoad()
	{
		// Loading another scene must neither destroy the first instance nor replace what Instance
		// returns.
		MonoBehaviourSingleton first = MonoBehaviourSingleton.Instance;
		Load("LoadLevelScene");
		Assert.True(first);
		Assert.Same(first, MonoBehaviourSingleton.Instance);
	}

	[Fact]
	public void FPSCounterCountsTheFramesOfTheLastWholeSecond()
	{
		// Each frame is 0.125 s. After 8 frames exactly 1.0 s has passed and FPS still reads 0;
		// only after the ninth, at 1.125 s, does it report the 9 frames counted.
		for (int i = 0; i < 9; i++)
		{
			Assert.Equal(0, FPSCounter.Instance.FPS);
			EngineHost.Frame(0.125f);
			FPSCounter.Instance.UpdateFPS();
		}
		Assert.Equal(9, FPSCounter.Instance.FPS);
	}

	[Fact]
	public void NPConverterConvertsAnglesAndAHashtable()
	{
		// Angles are compared to 4 and 3 decimal places. HashTableToArrayList keeps the values,
		// not the keys.
		Assert.Equal(Mathf.PI, NPConverter.ConvertToRadians(180f), 4);
		Assert.Equal(180f, NPConverter.ConvertToDegrees(Mathf.PI), 3);
		ArrayList values = NPConverter.HashTableToArrayList(new Hashtable { { 1, "a" }, { 2, "b" } });
		Assert.Equal(2, values.Count);
		Assert.True(values.Contains("a") && values.Contains("b"));
	}
}
