/*
 * Declares state for a list of instruction objects and a current index. Start is empty, and Update
 * only checks m_showInstructions, which starts true.
 */
using UnityEngine;
using System.Collections.Generic;

public class Instructions : MonoBehaviour 
{
	private UIPanelManager m_panelManager;
	private List<GameObject> m_instructionsList;
	private int m_currentInstruction;
	private bool m_showInstructions = true;
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!m_showInstructions)
		{
			return;
		}
	}
}
