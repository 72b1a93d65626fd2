/*
 * Tracks the player's skip count in PlayerPrefs. New players start with three skips; buying adds
 * ten and using one subtracts one. Each change writes the count, but Save is not called here.
 */
using DallaVo;

using UnityEngine;

public sealed class SkipController : SingletonBase<SkipController>
{
	private int m_numSkips;
	public int NumSkips
	{
		get
		{
			return m_numSkips;
		}
		set
		{
			m_numSkips = value;	
		}
	}

	private SkipController ()
	{
		//default skip number
		if (PlayerPrefs.GetString ("FirstTimePlaying") == string.Empty) {
			this.NumSkips = 3;
			PlayerPrefs.SetInt ("NumberOfSkips", NumSkips);
			PlayerPrefs.SetString ("FirstTimePlaying", "0");
		} else {
			this.NumSkips = PlayerPrefs.GetInt ("NumberOfSkips");
		}
	}
	
	public void AddSkips ()
	{
		this.NumSkips += 10;
		PlayerPrefs.SetInt ("NumberOfSkips", NumSkips);
	}
	
	public void UseSkip ()
	{
		Debug.Log ("USING SKIP: " + NumSkips);
		this.NumSkips--;
		Debug.Log ("USED SKIP: " + NumSkips);
		PlayerPrefs.SetInt ("NumberOfSkips", NumSkips);
	}
	
}
