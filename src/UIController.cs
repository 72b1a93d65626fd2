/*
 * Turns player input into the three movement flags on Helecopter each frame. The flags are cleared
 * first, so a flag stays set only while its input is held that frame, and all of them stay off
 * until CanTakeOff is true. The Space, A and D keys always count. On screens wider than 1020
 * pixels the on-screen buttons' states are read, and on narrower screens raw touches are mapped to
 * screen regions.
 */
using UnityEngine;

public class UIController : MonoBehaviour {

    //Player info
    private GameObject m_player;
    private Helecopter m_heleScript;

    [SerializeField]
    public GameObject m_leftButton;
    [SerializeField]
    public GameObject m_rightButton;
    [SerializeField]
    public GameObject m_liftButton;

    private UIActionBtn m_leftAction;
    private UIActionBtn m_rightAction;
    private UIActionBtn m_liftAction;

    void Start()
    {
        m_player = GameObject.FindGameObjectWithTag("Player");
        m_heleScript = (Helecopter)m_player.gameObject.GetComponent("Helecopter");

        m_leftAction = m_leftButton.GetComponent<UIActionBtn>();
        m_rightAction = m_rightButton.GetComponent<UIActionBtn>();
        m_liftAction = m_liftButton.GetComponent<UIActionBtn>();
    }

    void Update()
    {
        ResetFlags();

        if (!m_heleScript.CanTakeOff)
        {
            return;
        }

        //Keyboard
        if (Input.GetKey(KeyCode.Space))
        {
            m_heleScript.m_liftMove = true;
        }
        if (Input.GetKey(KeyCode.A))
        {
            m_heleScript.m_leftMove = true;
        }
        if (Input.GetKey(KeyCode.D))
        {
            m_heleScript.m_rightMove = true;
        }
        if(Screen.width > 1020)
        {
			
            if (m_leftAction.controlState == UIButton.CONTROL_STATE.ACTIVE)
            {
                m_heleScript.m_leftMove = true;
            }
			
            if (m_rightAction.controlState == UIButton.CONTROL_STATE.ACTIVE)
            {
                m_heleScript.m_rightMove = true;
            }
			
            if (m_liftAction.controlState == UIButton.CONTROL_STATE.ACTIVE)
            {
                m_heleScript.m_liftMove = true;
            }
        }
        else
        {
            HandleInput();
        }
    }

    private void ResetFlags()
    {
        m_heleScript.m_leftMove = false;
        m_heleScript.m_rightMove = false;
        m_heleScript.m_liftMove = false;
    }

    /// <summary>
    /// Began, Moved and Stationary touches steer, while an Ended or Canceled touch sets nothing, so
    /// lifting a finger stops that movement on the same frame.
    /// </summary>
    private void HandleInput()
    {
        Touch[] myTouches = Input.touches;

        for (int i = 0; i < Input.touchCount; i++)
        {
            switch (myTouches[i].phase)
            {
                case TouchPhase.Began:

                    //Handle the touch input
                    TouchMove(myTouches[i].position);

                    break;
                case TouchPhase.Moved:
                    //Handle the touch input
                    TouchMove(myTouches[i].position);

                    break;
                case TouchPhase.Stationary:
                    //Handle the touch input
                    TouchMove(myTouches[i].position);

                    break;

            }
        }
    }


    /// <summary>
    /// Touch positions are measured from the bottom-left, so touches above the lift button's height
    /// are ignored. Lift is the strip at the right edge, left is the first strip from the left edge
    /// and right is the strip next to it. Example: with left and right widths of 100, x 50 moves
    /// left, x 150 moves right, and x exactly 100 moves neither.
    /// </summary>
    private void TouchMove(Vector2 _touchPos)
    {
        if (_touchPos.y > m_liftAction.height)
        {
            return;
        }

        if (_touchPos.x > Screen.width - m_liftAction.width)
        {
            m_heleScript.m_liftMove = true;
        }

        if (_touchPos.x < m_leftAction.width)
        {
            m_heleScript.m_leftMove = true;
        }

        if (_touchPos.x < m_leftAction.width + m_rightAction.width && _touchPos.x > m_leftAction.width)
        {
            m_heleScript.m_rightMove = true;
        }


    }
  


}
