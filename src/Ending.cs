/*
 * Runs the end of a level from the landing platform. Each frame it compares the player's z with
 * this object's z. Once the player is within m_slowDistance and alive, it asks Helecopter to land
 * 2 units short of the platform. When Helecopter reports the win screen, CheckLand scores the run,
 * pays coins, unlocks the next level and shows the win panel, and it does this once. A lose-screen
 * flag shows the lose panel instead, and SetPanalMan must supply the panel manager before either
 * panel can open.
 */
using UnityEngine;

public class Ending : MonoBehaviour {

    private GameObject m_player;
    /// <summary>
    /// Set true by CheckLand; it stops the landing block from running again and tells UIStarScript
    /// to begin its star display.
    /// </summary>
    private bool m_finishLanding = false;
    private Helecopter m_heleScript;
    private UIPanelManager m_panelScript;

    /// <summary>
    /// Star count from 1 to 3, written by WorkOutStars.
    /// </summary>
    private int m_numStars;

    //Star sounds 
    public GameObject m_endingSounds;
    private AudioSource m_starOne;
    private AudioSource m_starTwo;
    private AudioSource m_starThree;
    private AudioSource m_winSound;
    private AudioSource m_loseSound;

    //Slow down
	private float m_slowDistance = 20.0f;

    public bool GetFinishLanding()
    {
        return m_finishLanding;
    }

    //Find the end sounds and the player
    void Start()
    {
        // When it is not set in the inspector, only direct children are searched, and the last
        // child named EndSounds wins.
        if (m_endingSounds == null)
        {
            foreach (Transform child in this.transform)
            {
                if (child.name == "EndSounds")
                {
                    m_endingSounds = child.gameObject;
                }
            }
        }

        m_player = GameObject.FindGameObjectWithTag("Player");
        m_heleScript = (Helecopter)m_player.GetComponent("Helecopter");

        
        // Runs after the lookup above, since SetAudio copies m_endingSounds.
        SetAudio();
    }

    public void SetPanalMan(GameObject _manager)
    {
        m_panelScript = _manager.GetComponent<UIPanelManager>();
    }

    //Slow down the helicopter so it lands nicely
    void Update()
    {
        if (m_heleScript.GetLoseScreen())
        {
            BringinLose();
        }

        // Example: with the platform at z 500 and m_slowDistance 20, this block starts once the
        // player passes z 480.
        if (m_player.transform.position.z > this.transform.position.z - m_slowDistance && m_finishLanding == false && m_heleScript.GetAlive()==true)
        {

            if (m_heleScript.Landed==false)
            {
                m_heleScript.StartLanding(this.transform.position.z - 2.0f);
            }

            if (m_heleScript.WinScreen==true)
            {
                // CheckLand sets m_finishLanding, so this branch runs on one frame only.
                CheckLand();
            }
        }
    }

    private void CheckLand()
    {
            //Best time check
            m_heleScript.CheckBestLevelTime();

            WorkOutStars();

            //Unlock level
            if(StageController.Instance.CurrentLevel+1 < StageController.Instance.MaxLevelnum)
            {
                // Level indexes are 0-based: with MaxLevelnum 10, index 8 unlocks 9 and index 9
                // unlocks nothing.
                StageController.Instance.UnlockLevel(StageController.Instance.CurrentStage,StageController.Instance.CurrentLevel+1);
            }

            // The current panel is removed at once so the win panel replaces it.
            m_panelScript.DismissImmediate();
            m_panelScript.BringIn("WinPanal");

            m_heleScript.KillHelecopter();
            m_finishLanding=true;
            m_winSound.Play();

           // Writes the prefs changed during this call to disk.
           PlayerPrefs.Save();
    }

    private void BringinLose()
    {
            m_panelScript.DismissImmediate();
            m_panelScript.BringIn("LosePanal");
            m_heleScript.SetLoseScreen();

            m_heleScript.KillHelecopter();
            m_loseSound.Play();
    }

    //Store and return the number of stars you got on this level
    public int GetNumStars()
    {
        // Also records the count in StageController on every call; UIStarScript calls this once
        // the landing finishes.
        StageController.Instance.SetNumStars(m_numStars);
        return m_numStars;
    }


    /// <summary>
    /// Grades the time against levelStandard = distance / 18. Example: a distance of 360 gives a
    /// standard of 20, so under 42 seconds earns 3 stars, under 46 earns 2, and anything else earns
    /// 1. Stage 0, levels 0 to 3 always get 3.
    /// </summary>
    private void WorkOutStars()
    {
        int numCurrentStars = StageController.Instance.GetCoinsEarnedRecord();
        int numNewStars = 0;


        //Determine num of stars
        m_numStars = 1;
        float levelTime = m_heleScript.GetLevelTime();
        float levelDistance = m_heleScript.GetLevelDistance();
        float levelStandard = (levelDistance / 18);

        if (levelTime < levelStandard + (levelStandard * 1.3f))
        {
            m_numStars = 2;
        }

        if (levelTime < levelStandard + (levelStandard * 1.1f))
        {
            m_numStars = 3;
        }

        //First levels of first stage get three stars
        if (StageController.Instance.CurrentStage < 1 && StageController.Instance.CurrentLevel < 4)
        {
            m_numStars = 3;
        }

        switch (m_numStars)
        {
            case 1:
                numNewStars = 25;
                break;
            case 2:
                numNewStars = 50;
                break;
            case 3:
                numNewStars = 100;
                break;
        }

        // Only the improvement on the stored coin record is paid. Example: with a record of 50, a
        // 3-star run pays 50 and stores 100, while a 1-star run (25) pays 0 and keeps the record.
        if(numNewStars - numCurrentStars > 0)
        {
            StageController.Instance.SetCoinsEarnedRecord(numNewStars);
            StageController.Instance.SetCoinsEarned(numNewStars-numCurrentStars);
        
            //Give actual player coins
            DallaVo.CurrencyManager.AddCurrency(numNewStars-numCurrentStars);
        }
        else
        {
            StageController.Instance.SetCoinsEarned(0);
        }

        //See if the stage is over and if so load in the stage records
        if (StageController.Instance.GetLevelsCompleted())
        {
            StageController.Instance.SetStageBest();
        }
    }

    //Setup the star audio
    private void SetAudio()
    {
        // The copy must carry at least five AudioSources, in the order star one, star two, star
        // three, lose, win.
        GameObject sounds = (GameObject)Instantiate(m_endingSounds);

        AudioSource[] sources = sounds.GetComponents<AudioSource>();
        m_starOne = sources[0];
        m_starTwo = sources[1];
        m_starThree = sources[2];
        m_loseSound = sources[3];
        m_winSound = sources[4];
    }

    public void PlayStar(int _idx)
    {
        // Only indexes 0 to 2 play a sound; any other index does nothing.
        switch (_idx)
        {
            case 0:
                m_starOne.Play();
                break;
            case 1:
                m_starTwo.Play();
                break;
            case 2:
                m_starThree.Play();
                break;
        }
    }
}
