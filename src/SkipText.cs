using UnityEngine;
using DallaVo;

public class SkipText : MonoBehaviour {

	public GameObject m_textObj;
	private SpriteText m_text;
	// Use this for initialization
	void Start () {
		m_text = m_textObj.GetComponent<SpriteText>();
		// Two-digit counts are nudged left to fit. This is checked only at Start, so a later
		// change is not reflected.
		if (SkipController.Instance.NumSkips > 9)
			m_text.transform.Translate(Vector3.left * 2);
	}
	
	// Update is called once per frame
	void Update () {
		m_text.Text = SkipController.Instance.NumSkips.ToString();
	}
}
