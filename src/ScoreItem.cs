/*
 * Holds two SpriteText references, name and score, which are assigned in the inspector.
 */
using UnityEngine;

public class ScoreItem  : MonoBehaviour 
{
	public SpriteText name;
	public SpriteText score;
}
