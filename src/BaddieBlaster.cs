using UnityEngine;


/// <summary>
/// Fires the two attached rockets, left first then right, one per button press, when the blaster
/// has been bought.
/// </summary>
public class BaddieBlaster : MonoBehaviour {

    //Missiles attached
    [SerializeField]
    public GameObject m_leftRocket;
    [SerializeField]
    public GameObject m_rightRocket;
    GameObject m_blasterButton;
    
    //Button
    UIActionBtn m_blasterAction;

    //Helper flags and vars
    private bool m_shootRocket = false;
    private int m_currentBullet = 0;
    private bool m_blasterActive;

    //Player
    private Helecopter m_player;

    private AudioSource m_shootingSound;


    void Start()
    {
        m_blasterActive = false;
    }

    //Set actual blaster up when the game starts
    public void SetupBlaster(Helecopter _player)
    {
        Debug.Log("In setup blaster");
        m_blasterButton = GameObject.FindGameObjectWithTag("BlasterButton");
        m_blasterAction = m_blasterButton.GetComponent<UIActionBtn>();
        Debug.Log("Action button: " + m_blasterAction);
        m_blasterActive = DallaVo.ShopController.Instance.purchasedItem("BaddieBlaster").purchased;

        m_player = _player;

        //Make things invisible if we havent bought the baddie blaster
        if (!m_blasterActive)
        {
            Debug.Log("In blaster not active");
            m_blasterButton.renderer.enabled=false;
            m_blasterButton.active = false;
            m_leftRocket.renderer.enabled = false;
            m_rightRocket.renderer.enabled = false;
        }
        // Needs at least three AudioSources on this object; the third is the shot sound.
        m_shootingSound = GetComponents<AudioSource>()[2];
    }

   //UI
    void Update()
    {
        //If shoot button is pressed shoot missile, set existing missiles to flying forward
        if(m_blasterAction.controlState == UIButton.CONTROL_STATE.ACTIVE && m_shootRocket == false && m_player.GetAlive() == true)
        {
            Debug.Log("Shoot button active");
                ShootRocket();
                m_shootRocket = true;
                m_shootingSound.Play();
        }

        //Wait for shoot button to be released to re-enable the ability to shoot another one
        if(m_blasterAction.controlState == UIButton.CONTROL_STATE.NORMAL && m_shootRocket == true)
        {
            m_shootRocket = false;
        }

        // Rockets already fired keep moving every frame.
        if(m_currentBullet > 0)
        { 
            TranslateRockets();
        }

        //If player has dead remove the rocket button
        if (!m_player.GetAlive())
        {
            m_blasterButton.renderer.enabled = false;
        }
}

    //Part of UI, shoot a rocket 
    private void ShootRocket()
    {
        Debug.Log("In shoot rocket current bullet: "+m_currentBullet);

        switch (m_currentBullet)
        {
            case 0:
                m_leftRocket.GetComponent<PlayerMissile>().FireRocket();                        
                break;

            case 1:
                m_rightRocket.GetComponent<PlayerMissile>().FireRocket();
                // Hides the button after the second rocket since no rockets remain; further counts
                // fire nothing.
                m_blasterButton.renderer.enabled = false;
                m_blasterButton.gameObject.active = false;
                break;
        }

        m_currentBullet++;
    }

    //Move the rocket in the forward direction and remove it from being a child from the player so whatever way the heli goes the rocket doesnt follow
    private void TranslateRockets()
    {
        switch (m_currentBullet)
        {
            case 1:
                if(m_leftRocket)
                { 
                    // Rockets move 25 units per second in their own forward direction.
                    m_leftRocket.transform.Translate(Vector3.forward * 25 * Time.deltaTime);
                    // Unparented once so the rocket stops following the copter.
                    if (m_leftRocket.transform.parent)
                    {
                            m_leftRocket.transform.parent = null;
                    }
                }
                break;
            case 2:
                if(m_leftRocket)
                { 
                    m_leftRocket.transform.Translate(Vector3.forward * 25 * Time.deltaTime);
                }
                if(m_rightRocket)
                {
                m_rightRocket.transform.Translate(Vector3.forward * 25 * Time.deltaTime);
                    if (m_rightRocket.transform.parent)
                    {
                        m_rightRocket.transform.parent = null;
                    }
                }
                break;
        }
    }

    //Property for setting the blaster active on menu panels
    public bool BlasterActive
    {
        get
        {
            return this.m_blasterActive;
        }
        set
        {
            this.m_blasterActive = value;
        }
    }
}
