/*
 * Applies the saved skin when the scene starts by reading the SelectedSkin integer from
 * PlayerPrefs and assigning the matching texture to m_model's material.
 */
using UnityEngine;

public class HelecopterMaterial : MonoBehaviour 
{
	public Texture2D m_defualt;
	public Texture2D m_bee;
	public Texture2D m_camo;
	public Texture2D m_digiCamo;
	public Texture2D m_flame;
	public Texture2D m_lightning;
	public Texture2D m_heart;
	public Texture2D m_rainbow;
	public Texture2D m_rescue;
	public Texture2D m_tiger;
	public Texture2D m_topSecret;
	public Texture2D m_zebra;

	public GameObject m_model;

	void Start()
	{
		// The case numbers are the stored skin indices and do not follow field order: 5 is heart
		// and 11 is lightning, so reordering the cases changes which skin a saved value selects. A
		// missing key reads as 0, which gives the default texture, and any value outside 0 to 11
		// matches no case and leaves the material untouched.
		switch( PlayerPrefs.GetInt("SelectedSkin") )
		{
			case 0:
				// Accessing renderer.material gives this renderer its own material instance, so
				// other objects that share the material keep their texture.
				m_model.renderer.material.mainTexture = m_defualt;
				break;
			case 1:
				m_model.renderer.material.mainTexture = m_bee;
				break;
			case 2:
				m_model.renderer.material.mainTexture = m_camo;
				break;
			case 3:
				m_model.renderer.material.mainTexture = m_digiCamo;
				break;
			case 4:
				m_model.renderer.material.mainTexture = m_flame;
				break;
			case 5:
				m_model.renderer.material.mainTexture = m_heart;
				break;
			case 6:
				m_model.renderer.material.mainTexture = m_rainbow;
				break;
			case 7:
				m_model.renderer.material.mainTexture = m_rescue;
				break;
			case 8:
				m_model.renderer.material.mainTexture = m_tiger;
				break;
			case 9:
				m_model.renderer.material.mainTexture = m_topSecret;
				break;
			case 10:
				m_model.renderer.material.mainTexture = m_zebra;
				break;
			case 11:
				m_model.renderer.material.mainTexture = m_lightning;
				break;
		}
	}
}
