/*
 * Wraps an OpenFeint facade for the menu's leaderboard screen and for static score, dashboard and
 * achievement calls. When the scene stored to load is not MainMenu, Awake only marks inGame, and
 * Update then does nothing. In the menu, the first instance persists across loads, and the arrows
 * step currentLeaderboard through 0 to 2. Each stage change, and the first frame with an
 * initialized, logged-in facade, refetches up to 20 scores into scrollList through the GetScores
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class OpenFeintController : MonoBehaviour 
{
	private const string appName = "Paper Glider Crazy Copter 3D";
    private const string key = "YOUR_OPENFEINT_KEY";
    private const string secret = "YOUR_OPENFEINT_SECRET";
    private const string id = "YOUR_OPENFEINT_APP_ID";
	/// <summary>
	/// Leaderboard ids for stages 0, 1 and 2, used by both GetScores and ReportScore.
	/// </summary>
	private const string cityId = "946846";
	private const string jungleId = "948176";
	private const string barnId = "948186";

	/// <summary>
	/// This field is static so that the static Init, ReportScore and ViewDashboard can run without
	/// an instance.
	/// </summary>
	private static OpenFeintFacade openFeint = new OpenFeintFacade();
	private static OpenFeintController instance;

	/// <summary>
	/// Stage index from 0 to 2 that selects the leaderboard; the arrow methods clamp it to that
	/// range.
	/// </summary>
	private int currentLeaderboard;
	private AndroidJavaObject highscores;

	public UIScrollList scrollList;
	public GameObject m_leftArrow;
	public GameObject m_rightArrow;
	public UIListItemContainer listContainer;
	public PackedSprite stageSprite;
	private bool initilized;
	private bool inGame;
	// Use this for initialization
	void Awake () 
	{
		//Dont destroy if in menu
		if(StageController.Instance.GetSceneToLoad() != "MainMenu")
		{
			// Outside the menu, the singleton setup, arrow state and score loading are all
			// skipped.
			inGame = true;
			return;
		}
		else
		{
			inGame = false;
		}

		Debug.Log("Open feint Awake()");
		// The first menu instance keeps itself alive across scene loads, and any later instance
		// destroys its own GameObject.
		if(instance == null)
		{
			instance = this;
			DontDestroyOnLoad (this);
		}
		else
		{
			Destroy(gameObject);
		}

		GetHighScores();

		currentLeaderboard = 0;
		m_leftArrow.renderer.enabled = false;
		m_leftArrow.active = false;
        initilized = false;
    }


	public void NextLeardboard()
	{
		m_leftArrow.active = true;
		m_leftArrow.renderer.enabled = true;
		
		// Clamped at 2. Stepping from 1 gives 2, plays animation 2 and hides the right arrow.
		if(currentLeaderboard < 2)
		{
			currentLeaderboard++;
		}
		stageSprite.PlayAnim(currentLeaderboard);
		if(currentLeaderboard >= 2)
		{
			m_rightArrow.active = false;
			m_rightArrow.renderer.enabled = false;
		}
		else
		{
			m_rightArrow.renderer.enabled = true;
			m_rightArrow.active = true;
		}


		GetHighScores();
	}

	public void PrevLeaderboard()
	{
		m_rightArrow.renderer.enabled = true;
		m_rightArrow.active = true;
		
		// Clamped at 0. Stepping from 1 gives 0 and hides the left arrow.
		if(currentLeaderboard > 0)
		{
			currentLeaderboard--;
		}
		stageSprite.PlayAnim(currentLeaderboard);

		if(currentLeaderboard <= 0)
		{
			m_leftArrow.active = false;
			m_leftArrow.renderer.enabled = false;
		}
		else
		{
			m_leftArrow.renderer.enabled = true;
			m_leftArrow.active = true;
		}


		GetHighScores();
	}
	void Start()
    {
        // Start makes a fresh facade; the first comes with the class, so Awake's fetch has one.
        openFeint = new OpenFeintFacade();
        Init ();
		stageSprite.PlayAnim(currentLeaderboard);


	}

    // Update is called once per frame
     void Update () 
	{
		if(inGame)
		{
			return;
		}
		
        // When not yet logged in, the fetch in Awake only shows an error alert, so this retries
        // once on the first frame the facade is ready.
        if ( !initilized && openFeint.isInitialized() && openFeint.isUserLoggedIn() ) 
        {
            initilized = true;
            GetHighScores();
        }

		stageSprite.PlayAnim(currentLeaderboard);
    }
	 
    public static void Init()
    {
        // Skipped in the editor, and also when the facade is already logged in or initialized.
        if(!Application.isEditor && !openFeint.isUserLoggedIn() && !openFeint.isInitialized())
        {
            Debug.Log( "---- INIT OpenFeint ----" );
            openFeint.Init(appName, key, secret, id, 1);
            
        }
    }
    
    public void OpenDashboard()
    {
        openFeint.OpenDashboard();
    }
    
    public void IngameNotification(string message, string imageName)
    {
        openFeint.InGameNotification(message, imageName);
    }
    
    public void DashboardWithLeaderboard()
    {

    }

    public void OpenLeaderboards()
    {
        openFeint.LaunchLeaderboards();
    }
    
    public void OpenAchievements()
    {
        openFeint.LaunchAchievements();
    }
    
    public void UnlockAchievement( int achievement )
    {
        openFeint.UnlockAchievement(achievement);
    }
    
  
    public void GetHighScores()
    {
    	// Old rows are cleared before the coroutine adds new ones, so switching stage never mixes
    	// two boards.
    	scrollList.ClearList( true );
        StartCoroutine(GetScores());        
    }
    
    /// <summary>
    /// Runs as a coroutine, but all the work happens synchronously in its first step, and the only
    /// yield comes at the end.
    /// </summary>
    IEnumerator GetScores()
    {
        // Unlike Init, this path initializes even in the editor.
        if(!openFeint.isInitialized()) 
        { 
            Debug.Log( "---- INIT OpenFeint ----" );
            openFeint.Init(appName, key, secret, id, 1);
        }
        
        if(openFeint.isInitialized() && openFeint.isUserLoggedIn())
        {
            
            EtceteraAndroid.showProgressDialog( "Loading Scores", "Loading the open feint scores..." );
			// An index outside 0 to 2 leaves highscores holding the previous fetch.
			switch(currentLeaderboard)
			{
				case 0:
					highscores = openFeint.GetHighScoresFromLeaderBoardId(cityId);
					break;
				case 1:
					highscores = openFeint.GetHighScoresFromLeaderBoardId(jungleId);
					break;
				case 2:
					highscores = openFeint.GetHighScoresFromLeaderBoardId(barnId);
					break;
			}
            if(highscores != null)
            {
                int highscoreSize = highscores.Call<int>("size");
                if(highscoreSize > 0)
                {
                    // At most 20 rows are built: with 35 scores, only rows 0 to 19 appear.
                    for(int i=0;i<Mathf.Min(20, highscoreSize);i++)
                    {
                        UIListItemContainer tmpContainer = (UIListItemContainer)Instantiate(listContainer);
                        AndroidJavaObject score = highscores.Call<AndroidJavaObject>("get",i);
                        long highest = score.Get<long>("score");
                        AndroidJavaObject user = score.Get<AndroidJavaObject>("user");
                        string name = user.Get<string>("name");
						
						//Show it!
						if(i == 0)
							openFeint.InGameNotification("The highest score:"+highest,string.Empty);
						// The raw long score is divided by 21 and shown with two decimals, so 2100
						// displays as "100.00".
						float actualScore = highest/21.0f;

						//Name is cut off
						if(name.Length < 11)
						{
							// Names of up to 10 characters are shown whole, and longer ones are
							// cut to their first 10, so a 14-character name loses 4.
							tmpContainer.GetTextElement("Name").Text = name;
						}
						else
						{
							tmpContainer.GetTextElement("Name").Text = name.Substring(0,10);
						}
							

						tmpContainer.GetTextElement("Score").Text = string.Format("{0:f2}", actualScore);
						
                        scrollList.AddItem (tmpContainer);
                    }
                }

            
            }
            // Closes the progress dialog even when no scores came back.
            EtceteraAndroid.hideProgressDialog();
        }
        else
        {
            EtceteraAndroid.showAlert( "Error", "Try logging into open feint", "Ok" );
        }
        yield return null;
    }
    
   
    public void IsAchievementUnlocked( int achievementNum  )
    {
        // The number is turned into a string for the lookup, and the boolean result is added to
        // the message as text.
        openFeint.InGameNotification("Achievement " + achievementNum +" unlocked "+openFeint.IsAchievementUnlocked(""+achievementNum), string.Empty);
    }
    
    public void GetAchievements()
    {
        AndroidJavaObject achievements = openFeint.GetAchievements();
        
        if(achievements != null)
        {
            int achievementSize = achievements.Call<int>("size");
            // Counts every achievement into either locked or unlocked, so the two totals add up to
            // the list size.
            int locked = 0;
            int unlocked = 0;
            for(int i=0;i<achievementSize;i++)
            {
                AndroidJavaObject achivement = achievements.Call<AndroidJavaObject>("get",i);
                bool unLocked =  achivement.Get<bool>("isUnlocked");
                if(unLocked)
                {
                    unlocked++;
                }
                else
                {
                    locked++;
                }
            }
            openFeint.InGameNotification("You have "+locked+" locked and "+unlocked+" unlocked achivements", string.Empty);
            
        }
    }
    
    public static void ReportScore( int stage, float score )
    {
        // Editor calls and calls made while logged out are ignored. The int cast truncates, so
        // 12.9 submits 12, and stage values outside 0 to 2 submit nothing.
        if( !Application.isEditor && openFeint.isUserLoggedIn() )
        {
			switch(stage)
			{
				case 0:
					openFeint.SubmitScore(cityId, (int)(score));
					break;
				case 1:
					openFeint.SubmitScore(jungleId, (int)(score));
					break;
				case 2:
					openFeint.SubmitScore(barnId, (int)(score));
					break;
			}
        }
    }
    
    public static void ViewDashboard()
    {
        if( !Application.isEditor )
            openFeint.OpenDashboard();
    }
}
