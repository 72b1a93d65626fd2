/*
 * Fills the attached SpriteText each frame with one of four texts, chosen by inspector flags
 * checked in priority order: the level number, the current best time, the best time stored at
 * start, or the helicopter's running level time. The level number and stored best time are read
 * once in Start, and the other two are re-read every frame. The running flags add a "Best: " or
 * "Time: " prefix, and a stored level 0 prints "Level: 1".
 */
using UnityEngine;

public class LevelTiming : MonoBehaviour 
{
	public bool m_besLevelTime;
	private Helecopter m_heleScript;
	private SpriteText m_spriteText;
	private string m_bestTime;
	public bool m_winningBestTime;
	public bool m_levelNumberFlag;
	private int m_levelNumber;
	
	public bool m_runningLevelTime;
	public bool m_runningBestTime;

	// Use this for initialization
	void Start () 
	{
		m_heleScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Helecopter>();
		m_spriteText = GetComponent<SpriteText>();
		if(m_besLevelTime)
		{
			m_bestTime = string.Format("{0:f2}",StageController.Instance.GetCurrentBestTime()); 
		}
		if(m_levelNumberFlag)
		{
			m_levelNumber = StageController.Instance.GetLevelNumber();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_levelNumberFlag)
		{
			m_spriteText.Text = "Level: " + (m_levelNumber+1);
			return;
		}
		if(m_winningBestTime)
		{
			m_spriteText.Text = string.Format("{0:f2}",StageController.Instance.GetCurrentBestTime());
			return;
		}
		if(m_besLevelTime)
		{
			if(!m_runningBestTime)
			{
				m_spriteText.Text = m_bestTime;
			}
			else
			{
				m_spriteText.Text = "Best: " + m_bestTime;
			}
		}
		else
		{
			if(!m_runningLevelTime)
			{
				m_spriteText.Text = m_heleScript.GetLevelTimeString();
			}
			else
			{
				m_spriteText.Text = "Time: " +m_heleScript.GetLevelTimeString();
			}
		}
	}
}
