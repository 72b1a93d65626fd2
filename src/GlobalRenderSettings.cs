/*
 * Turns scene fog off and sets the ambient light to m_ambColor at start.
 */
using UnityEngine;

public class GlobalRenderSettings : MonoBehaviour {
 
    public Material m_skyBoxMat;
    public Color m_fogColor;
    public Color m_ambColor;

	void Start () {

        RenderSettings.fog = false;
        RenderSettings.ambientLight = m_ambColor;

	}
}
