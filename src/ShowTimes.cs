/*
 * Each call sets the text flag on every child's LevelSelect, alternating true and false.
 */
using UnityEngine;

public class ShowTimes : MonoBehaviour {

	int m_timeIdx;

	public void ShowTime()
	{
		foreach(Transform child in transform)
		{
			switch(m_timeIdx)
			{
				// m_timeIdx starts at 0, so the first call passes true.
				case 0:
				child.gameObject.GetComponent<LevelSelect>().SetTextFlag(true);
				break;
				
				case 1:
				child.gameObject.GetComponent<LevelSelect>().SetTextFlag(false);
				break;
			}
		}	
		
		if (m_timeIdx == 0)
			m_timeIdx = 1;
		else
			m_timeIdx = 0;
	}
}
