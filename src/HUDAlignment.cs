/*
 * Repositions HUD parts once at start. topElements get a height derived from the screen's aspect.
 * On tablets the banner renderer is hidden, the top group is raised, the side groups are pushed
 * outward, and named children are shifted by fixed per-name offsets. The left and right game
 * buttons also get enlarged 40×40 hit boxes.
 */
using UnityEngine;

public class HUDAlignment : MonoBehaviour {
	public Transform topElements;
	public Transform leftButtons;
	public Transform rightButtons;
    public GameObject NadzBanner;
    public GameObject GameButtons;

	// Use this for initialization
	void Start () {
		
		// This is the height of a 200-unit-wide view at the screen's aspect. For example,
		// 1920×1080 gives 112.5, and 0.75 of that places the top elements at 84.375.
		float height = (Screen.height * 200.0f) / Screen.width;
		
		if(topElements != null)
			topElements.localPosition = new Vector3( topElements.localPosition.x, height*0.75f, topElements.localPosition.z );
		
		
		if(NPUtility.IsTablet()) {
            if (NadzBanner)
                NadzBanner.renderer.enabled = false;
			if(topElements != null)
				topElements.Translate(Vector3.up * 8.0f);
			
			if(leftButtons) {
				leftButtons.Translate(Vector3.left * 12.0f);
				// Outside the MainMenu scene the left group also moves up 6 units.
				if(StageController.Instance.GetSceneToLoad() != "MainMenu")
					leftButtons.Translate(Vector3.up * 6.0f);
			}

			if(rightButtons) {
                rightButtons.Translate(Vector3.right * 12.0f);
				// Only children named exactly BestTimeText or LevelTime move; other children keep
				// their place within the group.
				foreach (Transform child in rightButtons.transform)  {
					if(child.name == "BestTimeText")
						child.gameObject.transform.Translate(new Vector3(0.0f,4.0f,0.0f));
					if(child.name == "LevelTime")
						child.gameObject.transform.Translate(new Vector3(0.0f,9.0f,0.0f));
				}
			}
            if (GameButtons)
            {
                foreach (Transform child in GameButtons.transform)
                {
                    // Children are matched by exact object name, and any name not listed is left
                    // untouched.
                    switch (child.gameObject.name)
                    {
                        case "left button":
                            child.gameObject.transform.Translate(new Vector3(-12.0f, -16.0f, 0.0f));
                            child.gameObject.GetComponent<BoxCollider>().size = new Vector3(40, 40, 0.0f);
                            break;
                        case "right button":
                            child.gameObject.transform.Translate(new Vector3(-20.0f, -16.0f, 0.0f));
                            child.gameObject.GetComponent<BoxCollider>().size = new Vector3(40, 40, 0.0f);
                            break;
                        case "lift button":
                            child.gameObject.transform.Translate(new Vector3(8.0f, -16.0f, 0.0f));
                            break;
                        case "BaddieBlaster":
                            child.gameObject.transform.Translate(new Vector3(-14.0f, -16.0f, 0.0f));
                            break;
                        case "BubbleShieldButton":
                            child.gameObject.transform.Translate(new Vector3(-14.0f, -16.0f, 0.0f));
                            break;
                    }
                }
            }
		}
    }
}
