/*
 * Shows the end-of-level stars and the share button on a panel. Start finds the stars and social
 * buttons among the direct children by name, and it needs an object tagged EndPlatform that has an
 * Ending. Update polls Ending until the landing finishes, then runs AnimEndStars, which reveals
 * the earned stars in turn with their sounds and sets m_settingStars. From then on, each frame
 * shows either the stars or the share button, as chosen by SwitchStars.
 */
using UnityEngine;
using System.Collections;

public class UIStarScript : MonoBehaviour {

    private bool m_settingStars = false;
    private Ending m_endingScript;

    //UI Stars
    private GameObject m_starOne;
    private GameObject m_starTwo;
    private GameObject m_starThree;

    //Social buttons
    private GameObject m_twitter;
    private GameObject m_facebook;
    private GameObject m_email;

    private int m_numStars;

    //Boolean to switch from showing stars to showing social buttons
    private bool m_showStars = true;

    //Boolean to make sure sounds are played only once
    private bool m_playOne = true;
    private bool m_playTwo = true;
    private bool m_playThree = true;

    void Start()
    {
        m_endingScript = GameObject.FindGameObjectWithTag("EndPlatform").GetComponent<Ending>();

        //Get star objects (have to store late due to all pamnels being loaded in and some being invisible at all time
        foreach (Transform child in this.transform)
        {
            switch (child.name)
            {
                case "StarOne":
                    m_starOne = child.gameObject;
                    break;
                case "StarTwo":
                    m_starTwo = child.gameObject;
                    break;
                case "StarThree":
                    m_starThree = child.gameObject;
                    break;
                case "TwitterButton":
                    m_twitter = child.gameObject;
                    break;
                case "FacebookButton":
                    m_facebook = child.gameObject;
                    break;
                case "EmailButton":
                    m_email = child.gameObject;
                    break;
            }
        }

        // ShowStars runs before any star count is known, which hides the social buttons. The line
        // below then hides all stars, including star one, until the landing finishes.
        ShowStars();

	    //Invisible things
        m_facebook.active=false;
        m_facebook.renderer.enabled = false;
        m_twitter.active = false;
        m_twitter.renderer.enabled = false;
        m_starOne.renderer.enabled = m_starThree.renderer.enabled = m_starTwo.renderer.enabled = false;
    }

    //Depending on if landed or not and if stars are set show stars
	void Update () {

        //Bring in the stars after landed
        if(m_endingScript.GetFinishLanding() && m_settingStars==false)
        {
            // Until the first AnimEndStars finishes and sets m_settingStars, this runs every frame
            // and starts another coroutine each time; the m_play flags keep each star sound to a
            // single play.
            m_numStars = m_endingScript.GetNumStars();

            if (m_numStars > 0)
            {
                StartCoroutine("AnimEndStars");
            }
        }

        if(m_settingStars)
        {
            if (m_showStars)
            {
                ShowStars();
            }
            else
            {
                ShowShare();
            }
        }
	}


    //Bring in the stars one after the other
    private IEnumerator AnimEndStars()
    {
        // The first star appears after 0.3 seconds, and each later star follows 0.5 seconds after
        // the one before.
        yield return new WaitForSeconds(0.3f);

        m_starOne.renderer.enabled = true;
        if (m_playOne == true)
        {
            m_endingScript.PlayStar(0);
            m_playOne = false;
        }
        
        if (m_numStars > 1)
        {
            yield return new WaitForSeconds(0.5f);
            m_starTwo.renderer.enabled = true;
            if (m_playTwo == true)
            {
                m_endingScript.PlayStar(1);
                m_playTwo = false;
            }
        }

        if (m_numStars > 2)
        {
            yield return new WaitForSeconds(0.5f);
            m_starThree.renderer.enabled = true;
            if (m_playThree == true)
            {
                m_endingScript.PlayStar(2);
                m_playThree = false;
            }
        }

        // From here on, Update redraws the stars or the share button every frame.
        m_settingStars = true;
    }

    //Bring in the social buttons
    private void ShowShare()
    {
			// Only the email button is shown; the other share buttons stay hidden.
			m_starOne.renderer.enabled = false;
            m_starTwo.renderer.enabled = false;
            m_starThree.renderer.enabled = false;

        m_facebook.active=false;
        m_facebook.renderer.enabled = false;
        m_twitter.active  = false;
        m_twitter.renderer.enabled  = false;
        m_email.active = true;
        m_email.renderer.enabled = true;
    }

    //Show the stars
    private void ShowStars()
    {
        // Star one always shows; star two needs a count above 1 and star three a count above 2.
        m_starOne.renderer.enabled = true;

        if (m_numStars > 1)
        {
            m_starTwo.renderer.enabled = true;
        }
        if (m_numStars > 2)
        {
            m_starThree.renderer.enabled = true;
        }

        m_facebook.active = false;
        m_facebook.renderer.enabled = false;
        m_twitter.active = false;
        m_twitter.renderer.enabled = false;
        m_email.active = false;
        m_email.renderer.enabled = false;
    }

    //Change bool for enabling stars
    private void SwitchStars()
    {
        if (m_showStars)
        {
            m_showStars = false;
        }

        else
        {
            m_showStars = true;
        }
    }
}
