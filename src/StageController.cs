/*
 * A scene-persistent singleton that holds stage and level unlock state, the current stage and
 * level, the scene to load next and the coins earned in the last level. Unlock flags are kept in
 * PlayerPrefs as strings of '1' and '0', one character per stage or per level. The stage string is
 * read in Awake. Each stage's level string is read lazily by PopulateLevels the first time that
 * stage's levels are used. Every lock or unlock rewrites the whole string. Best times, stars and
 * coin records are stored under keys built from the current stage's name and a level index.
 */
using UnityEngine;

public class StageController : MonoBehaviour
{
    /// <summary>
    /// Stage is a value type, so Access and AccessCurrent return copies. Changes to the bool fields
    /// of a copy never reach the stages array, but the levelUnlocked array is shared with it.
    /// </summary>
    public struct Stage
    {
        public bool unlocked;
        public bool levelDataPopulated;
        public bool[] levelUnlocked;
        public int numberOfLevels;
        public string name;
    }

    //If you are using a monobehavior singleton
    //Each class is its own container.
    private static StageController mInstance = null;

    /// <summary>
    /// AddComponent runs Awake straight away, so the stages are loaded before the getter returns.
    /// Awake does not assign mInstance, so only an object created here is ever returned.
    /// </summary>
    public static StageController Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject container = new GameObject("StageController_ClassContainer");
                mInstance = container.AddComponent<StageController>();
            }
            return mInstance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(this);
        // Stage data must exist before any accessor runs. Every method indexes into stages.
        EarlyStart();
    }

    // Meta-Objects.
    private Stage[] stages;
    private int currentStage;
    private int currentLevel;
    private int maxLevel;
    private string sceneToLoad;
    private int coinsEarnedThisLevel;

    /// <summary>
    /// Must match the length of stage_names and of the stored stage string.
    /// </summary>
    private int numberOfStages = 5;
    /// <summary>
    /// The number of stages CanUnlockStage allows and UnlockAllStages opens: indices 0 to 2.
    /// </summary>
    private int maxAvailableStage = 3;
    public int MaxStage
    {
        get
        {
            return maxAvailableStage;
        }
    }


    //Sub-meta objects
    public int CurrentStage
    {
        get
        {
            return currentStage;
        }
        set
        {
            currentStage = value;
        }
    }
    public int CurrentLevel
    {
        get
        {
            return currentLevel;
        }
        set
        {
            currentLevel = value;
        }
    }
    public int MaxLevelnum
    {
        get
        {
            return maxLevel;
        }
        set
        {
            maxLevel = value;
        }
    }

    public Stage AccessCurrent
    {
        get
        {
            return stages[currentStage];
        }
    }

    public Stage Access(int index)
    {
        // Only the upper bound is checked. A negative index reaches the array access, which throws
        // IndexOutOfRangeException.
        if (index < numberOfStages)
            return stages[index];
        else
            throw new System.Exception("Sorry but a course at this index does not exist");
    }

    void EarlyStart()
    {
        sceneToLoad = "MainMenu";
        string acquiredStagesState = PlayerPrefs.GetString("StageController_StagesUnlocked");

        if (acquiredStagesState == null)
        {
            acquiredStagesState = "10000";
        }
        else if (acquiredStagesState.Length != numberOfStages)
        {
            // On a first run the key is missing, so GetString returns "", whose length 0 is not 5.
            // "10000" is then used, which leaves only City unlocked.
            acquiredStagesState = "10000";
        }
        //Populate the stages object
        stages = new Stage[numberOfStages];
        string[] stage_names = { "City", "Jungle", "Country", "Desert", "Moon" };


        for (int i = 0; i < numberOfStages; i++)
        {
            stages[i].unlocked = (acquiredStagesState[i] == '1') ? true : false;
            // Each stage has 21 levels, the same as maxLevel. NextLevel, GetLevelsCompleted and
            // SetStageBest loop over maxLevel, not over numberOfLevels.
            stages[i].numberOfLevels = 21;
            stages[i].name = stage_names[i];
        }

        maxLevel = 21;
    }

    public void NextLevel()
    {
        // Wraps back to level 0 after the last level.
        currentLevel = (currentLevel < maxLevel - 1) ? currentLevel + 1 : 0;

        // With maxLevel 21, level 20 wraps to 0, and UnlockLevel(stage, 0) then makes no change
        // because level 0 is already unlocked.
        UnlockLevel(currentStage, currentLevel);
    }

    /// <summary>
    /// PlayerPrefs is written only when the flag actually changes. For example, unlocking index 1
    /// from "10000" stores "11000". An index out of range throws.
    /// </summary>
    public void UnlockStage(int stageIndex)
    {
        if (stageIndex >= 0 && stageIndex < numberOfStages)
        {
            if (!stages[stageIndex].unlocked)
            {
                stages[stageIndex].unlocked = true;
                char[] levelState = new char[numberOfStages];

                for (int i = 0; i < numberOfStages; i++)
                    levelState[i] = (stages[i].unlocked) ? '1' : '0';
                PlayerPrefs.SetString("StageController_StagesUnlocked", new string(levelState));
            }
        }
        else
        {
            throw new System.Exception("The specified stage does not exist.");
        }
    }

    public void LockStage(int stageIndex)
    {
        if (stageIndex >= 0 && stageIndex < numberOfStages)
        {
            if (stages[stageIndex].unlocked)
            {
                stages[stageIndex].unlocked = false;
                char[] levelState = new char[numberOfStages];
                for (int i = 0; i < numberOfStages; i++)
                    levelState[i] = (stages[i].unlocked) ? '1' : '0';
                PlayerPrefs.SetString("StageController_StagesUnlocked", new string(levelState));
            }
        }
        else
        {
            throw new System.Exception("The specified stage does not exist.StageIndex:" + stageIndex);
        }
    }

    public void UnlockLevel(int stageIndex, int levelIndex)
    {
        // PopulateLevels must run before levelUnlocked is read, because the array is allocated
        // there. The result is saved under a key such as "StageController_levelsUnlocked_stage2".
        if (stageIndex >= 0 && stageIndex < numberOfStages && levelIndex >= 0 && levelIndex < stages[stageIndex].numberOfLevels)
        {
            if (!stages[stageIndex].levelDataPopulated)
                PopulateLevels(stageIndex);
            if (!stages[stageIndex].levelUnlocked[levelIndex])
            {
                stages[stageIndex].levelUnlocked[levelIndex] = true;
                char[] levelState = new char[stages[stageIndex].numberOfLevels];
                for (int i = 0; i < stages[stageIndex].numberOfLevels; i++)
                    levelState[i] = (stages[stageIndex].levelUnlocked[i]) ? '1' : '0';
                PlayerPrefs.SetString("StageController_levelsUnlocked_stage" + stageIndex.ToString(), new string(levelState));
            }
        }
        else
        {
            throw new System.Exception("Either the specified stage or level does not exist. in UnlockLevel - StageIdx: " + stageIndex + " LevelIdx: " + levelIndex);
        }
    }

    public void LockLevel(int stageIndex, int levelIndex)
    {
        if (stageIndex >= 0 && stageIndex < numberOfStages && levelIndex >= 0 && levelIndex < stages[stageIndex].numberOfLevels)
        {
            if (!stages[stageIndex].levelDataPopulated)
                PopulateLevels(stageIndex);
            if (stages[stageIndex].levelUnlocked[levelIndex])
            {
                stages[stageIndex].levelUnlocked[levelIndex] = false;
                char[] levelState = new char[stages[stageIndex].numberOfLevels];
                for (int i = 0; i < stages[stageIndex].numberOfLevels; i++)
                    levelState[i] = (stages[stageIndex].levelUnlocked[i]) ? '1' : '0';
                PlayerPrefs.SetString("StageController_levelsUnlocked_stage" + stageIndex.ToString(), new string(levelState));
            }
        }
        else
        {
            throw new System.Exception("Either the specified stage or level does not exist. ");
        }
    }

    public bool IsStageUnlocked(int stageIndex)
    {
        if (stageIndex >= 0 && stageIndex < numberOfStages)
        {
            return stages[stageIndex].unlocked;
        }
        else
        {
            throw new System.Exception("The specified stage does not exist.");
        }
    }

    /// <summary>
    /// Checking a level can load that stage's level data as a side effect.
    /// </summary>
    public bool IsLevelUnlocked(int stageIndex, int levelIndex)
    {
        if (stageIndex >= 0 && stageIndex < numberOfStages && levelIndex >= 0 && levelIndex < stages[stageIndex].numberOfLevels)
        {
            if (!stages[stageIndex].levelDataPopulated)
                PopulateLevels(stageIndex);
            return stages[stageIndex].levelUnlocked[levelIndex];
        }
        else
        {
            throw new System.Exception("Either the specified stage or level does not exist.in Is level unlocked StageIdx: " + stageIndex + " levelIdx: " + levelIndex);
        }
    }

    /// <summary>
    /// Returns the index of the first locked level. For example, "1110…" gives 3. When all levels
    /// are unlocked the loop never breaks, so the result is 0.
    /// </summary>
    public int MaxLevelUnlocked(int stageIndex)
    {
        if (stageIndex >= 0 && stageIndex < numberOfStages)
        {
            if (!stages[stageIndex].levelDataPopulated)
                PopulateLevels(stageIndex);
            int output = 0;
            for (int i = 0; i < stages[stageIndex].numberOfLevels; i++)
                if (!stages[stageIndex].levelUnlocked[i])
                {
                    output = i;
                    break;
                }
            return output;
        }
        else
        {
            throw new System.Exception("The specified stage does not exist");
        }
    }

    public void SetBestTime(float _time)
    {
        // The key joins stage name, level and suffix, for example "City3Time". Levels that were
        // never played read back as 0.
        PlayerPrefs.SetFloat(string.Format("{0}{1}Time", stages[currentStage].name, currentLevel), _time);
    }

    public float GetBestTime(int _levelIdx)
    {
        // The level comes from the argument, but the stage is always the current stage.
        return PlayerPrefs.GetFloat(string.Format("{0}{1}Time", stages[currentStage].name, _levelIdx));
    }

    public float GetCurrentBestTime()
    {
        return PlayerPrefs.GetFloat(string.Format("{0}{1}Time", stages[currentStage].name, currentLevel));
    }

    public void SetNumStars(int _stars)
    {
        PlayerPrefs.SetInt(string.Format("{0}{1}Stars", stages[currentStage].name, currentLevel), _stars);
    }

    public int GetLevelStars(int _levelIdx)
    {
        return PlayerPrefs.GetInt(string.Format("{0}{1}Stars", stages[currentStage].name, _levelIdx));
    }

    public int GetCurrentStars()
    {
        return PlayerPrefs.GetInt(string.Format("{0}{1}Stars", stages[CurrentStage].name, currentLevel));
    }

    /// <summary>
    /// Coins earned are kept in memory only. The per-level record goes to PlayerPrefs through
    /// SetCoinsEarnedRecord.
    /// </summary>
    public int GetCoinsEarned()
    {
        return coinsEarnedThisLevel;
    }

    public void SetCoinsEarned(int _value)
    {
        coinsEarnedThisLevel = _value;
    }

    public void SetCoinsEarnedRecord(int _value)
    {
        PlayerPrefs.SetInt(string.Format("{0}{1}CoinsEarned", stages[CurrentStage].name, currentLevel), _value);
    }

    public int GetCoinsEarnedRecord()
    {
        return PlayerPrefs.GetInt(string.Format("{0}{1}CoinsEarned", stages[CurrentStage].name, currentLevel));
    }

    /// <summary>
    /// Only the first three stages may be unlocked.
    /// </summary>
    public bool CanUnlockStage(int stageIndex)
    {
        if (stageIndex < maxAvailableStage)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    public void SetSceneToLoad(string _sceneName)
    {
        // Starts as "MainMenu", set in EarlyStart.
        sceneToLoad = _sceneName;
    }

    public string GetSceneToLoad()
    {
        return sceneToLoad;
    }

    /// <summary>
    /// A level counts as completed only when it is unlocked and has a positive best time. There is
    /// no early exit, so IsLevelUnlocked runs for every level and may load level data.
    /// </summary>
    public bool GetLevelsCompleted()
    {
        bool result = true;
        for (int r = 0; r < maxLevel; r ++)
        {
            if (!IsLevelUnlocked(CurrentStage, r) || GetBestTime(r) <= 0.0f)
            {
                result = false;
            }
        }
        Debug.Log("Get level completed state: " + result);
        return result;
    }

    /// <summary>
    /// Lower totals are better. A stored value of 0 or less means no score exists yet. For example,
    /// times summing to 420 store 20, which replaces a stored 25.
    /// </summary>
    public void SetStageBest()
    {
        float allTimes = 0.0f;

        float currentBest = PlayerPrefs.GetFloat(string.Format("PlayerTotal{0}Score", GetCurrentStageName()));

        for (int r = 0; r < maxLevel; r++)
        {
            allTimes += GetBestTime(r);
        }

        Debug.Log("Setting the new game centre scores current: " + currentBest + " New time: " + allTimes);
        // The stored value is the sum divided by 21, so the sum is compared on that scale.
        if ((allTimes / 21f < currentBest) || (currentBest <= 0))
        {
            Debug.Log("Sending the new game centre score: " + allTimes/21f);
            // PlayerPrefs keeps the average, but OpenFeintController receives the raw sum.
            PlayerPrefs.SetFloat(string.Format("PlayerTotal{0}Score",GetCurrentStageName()), allTimes/21f);

            // OPEN FEINT
            OpenFeintController.ReportScore(CurrentStage, allTimes);
        }

    }

    public int GetLevelNumber()
    {
        return currentLevel;
    }

    public void SetCurrentLevelPlaying(int _levelNum)
    {
        // Has the same effect as the CurrentLevel setter.
        currentLevel = _levelNum;
    }

    public string GetStageName(int _idx)
    {
        return stages[_idx].name;
    }


    public string GetCurrentStageName()
    {
        return stages[currentStage].name;
    }


    /// <summary>
    /// A missing key reads as "", which has the wrong length, so every stage falls back to a string
    /// of a leading '1' followed by zeros: only level 0 unlocked.
    /// </summary>
    public void PopulateLevels(int stageIndex)
    {
        string acquiredLevelsState = PlayerPrefs.GetString("StageController_levelsUnlocked_stage" + stageIndex.ToString());
        if (acquiredLevelsState == null)
        {
            switch (stageIndex)
            {
                case 0:
                    acquiredLevelsState = "100000000000000000000";
                    break;
                case 1:
                    acquiredLevelsState = "100000000000000000000";
                    break;
                case 2:
                    acquiredLevelsState = "100000000000000000000";
                    break;
            }

        }
        else if (acquiredLevelsState.Length != stages[stageIndex].numberOfLevels)
        {
            // The default label makes stages 3 and 4 take the same fallback when the stored length
            // is wrong.
            switch (stageIndex)
            {
                case 0:
                    acquiredLevelsState = "100000000000000000000";
                    break;
                case 1:
                    acquiredLevelsState = "100000000000000000000";
                    break;
                case 2:
                default:
                    acquiredLevelsState = "100000000000000000000";
                    break;
            }
        }
        stages[stageIndex].levelUnlocked = new bool[stages[stageIndex].numberOfLevels];
        for (int i = 0; i < stages[stageIndex].numberOfLevels; i++)
        {
            stages[stageIndex].levelUnlocked[i] = (acquiredLevelsState[i] == '1') ? true : false;
        }
        // Marks the stage as loaded, so later calls keep the in-memory array instead of reading
        // PlayerPrefs again.
        stages[stageIndex].levelDataPopulated = true;
    }

    /// <summary>
    /// Writes "11100" directly and opens every level of stages 0 to 2. Stages 3 and 4 keep their
    /// in-memory state but are stored as locked.
    /// </summary>
    public void UnlockAllStages()
    {
        PlayerPrefs.SetString("StageController_StagesUnlocked", "11100");
        for (int y = 0; y < MaxStage; y++)
        {
            PopulateLevels(y);

            stages[y].unlocked = true;

            char[] levelState = new char[stages[y].numberOfLevels];

            for (int i = 0; i < stages[y].numberOfLevels; i++)
            {
                stages[y].levelUnlocked[i] = true;
                levelState[i] = '1';
            }
            PlayerPrefs.SetString("StageController_levelsUnlocked_stage" + y.ToString(), new string(levelState));
        }
    }

    void OnApplicationQuit()
    {
        // Closes the Flurry analytics session when the app exits.
        FlurryAndroid.onEndSession();
    }

    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            // Runs only on resume (pause false) and asks Tapjoy for the current tap points.
            TapjoyAndroid.getTapPoints();
        }
    }
}
