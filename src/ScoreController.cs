/*
 * Reads and writes per-level best times and star counts in PlayerPrefs, using keys made from the
 * stage name, the level number and a suffix.
 */
using DallaVo;

using UnityEngine;

public sealed class ScoreController : SingletonBase<ScoreController>
{
	private ScoreController ()
	{
		
	}

	public float GetBestTime(string _stageName, int _level)
	{
		// Stage "Forest" level 3 reads "Forest3Time"; a missing key returns 0.
		return PlayerPrefs.GetFloat(_stageName + _level + "Time");		
	}

	public void SetBestTime(string _stageName, int _level, float _time)
	{
		PlayerPrefs.SetFloat(_stageName + _level + "Time", _time);
	}
	
	public int GetLevelStars(string _stageName, int _level)
	{
		return PlayerPrefs.GetInt(_stageName + _level + "Stars");
	}
	
	public void SetNumStars(string _stageName, int _level, int _stars)
	{
		PlayerPrefs.SetInt(_stageName + _level + "Stars" , _stars);
	}
	
}
