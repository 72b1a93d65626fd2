/*
 * Flies the player helicopter by writing the Rigidbody velocity every frame from three values: a
 * horizontal move driven by the left and right flags, a lift driven by the lift flag, and a
 * forward speed that eases back to a base. Start places the helicopter on the start platform,
 * wires up the GUI, shield and blaster, and applies the selected copter's upgrades, which fix
 * those base speeds. Collision scripts call Boost, SetOnFire and Hit, and landing code calls
 * StartLanding. After Hit clears m_alive, Update stops flying and waits for the body to sleep
 * before raising the lose flag.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Helecopter : MonoBehaviour 
{
	//Varibles
	private const float m_maxLift = 8.5f;
	/// <summary>
	/// These are the seconds of boost granted per star. Start copies this value into
	/// m_origBoostLength and zeroes it, so boost time comes only from Boost.
	/// </summary>
	private float m_boostLength = 2;
	private float m_origBoostLength = 2;
	private float m_boostSpeed = 7;

	public GameObject m_starParticleObj;
	private GameObject m_boostStars;

	public GameObject m_guiObj;
	public GameObject m_bubbleShield;

	private bool m_boosting;
	private float m_boostTimer;
	private float m_currentBoostSpeed;

	[HideInInspector]
	public float m_upgradeHorizOffset = 1;
	public GameObject m_upgrades;

	private float m_levelTimer;
	private float m_bestLevelTime;
	private float m_currentLiftAmount;
	private float m_liftSpeed = 4;
	private float m_accelSpeed = 6;
	/// <summary>
	/// m_landingAnim stays true until the landing tilt reaches about -30 degrees.
	/// </summary>
	private bool m_liftOff, m_alive = true, m_landingAnim = true;
	private float m_horizontalSpeed = 20;
	private float m_rotationSpeed = 40;
	private float m_origAccellSpeed, m_origLift;
	
	private float m_horizontalMove;
	private float m_rotationZ;
	private float m_tailRotation;

	private Vector3 m_velocity;
	
	public GameObject m_explosion1, m_explosion2, m_explosion3;
	public GameObject m_prop;
	
	public bool m_leftMove, m_rightMove, m_liftMove;
	private bool m_loseScreen;
	private bool m_winScreen;

	private bool m_landing, m_landed;
	private bool m_canTakeOff;
	private bool m_bubbleActive;
	
	private GameObject m_startPlatform;
	private GameObject m_endPlatform;
	
	private Rigidbody m_heleRigid;
	private Rigidbody m_propRigid;
	private Vector3 m_angVel;
	
	private AudioSource m_explosionSound;
	private AudioSource m_bladeSound;

    private bool m_onFire;
    public GameObject m_onFireSmoke;

	public bool GetLiftOff()
	{
		return m_liftOff;
	}

	public bool WinScreen
	{
		get { return m_winScreen;} 
		set { m_winScreen = value; }
	}
	
	public bool Landed
	{
		get { return m_landed;}
		set { m_landed = value; }
	}

	public bool CanTakeOff
	{
		get { return m_canTakeOff;}
		set { m_canTakeOff = value;}
	}
	
	//Standerd Unity Methods
	void Start () 
	{
        AdManager.Pause();

		m_origBoostLength = m_boostLength;
		m_boostLength = 0;


		m_startPlatform = GameObject.FindGameObjectWithTag("Start");
		m_endPlatform = GameObject.FindGameObjectWithTag("EndPlatform");
		
		// Spawns at the first child of the Start-tagged object; both platform tags must exist or
		// Start throws.
		transform.position = m_startPlatform.transform.GetChild(0).position;

		m_bestLevelTime = StageController.Instance.GetCurrentBestTime();
		m_levelTimer = 0;
		
		m_heleRigid = gameObject.GetComponent<Rigidbody>();
		
		m_propRigid = m_prop.GetComponent<Rigidbody>();
		
		m_velocity = new Vector3();
		
		// This random spin is given to the propeller when it detaches in Hit. The bounds use the
		// first frame's time; at 1/60 s, x falls in ±10.7 and y in ±15.
		m_angVel = new Vector3(UnityEngine.Random.Range(-80 *8 * Time.deltaTime, 80 *8 * Time.deltaTime), UnityEngine.Random.Range(-100 *9 * Time.deltaTime, 100 *9 * Time.deltaTime), 0);
		
		// Relies on AudioSource order: the first is the blade sound and the second is the
		// explosion.
		m_bladeSound = GetComponents<AudioSource>()[0];
		m_bladeSound.pitch = 0.3f;
		
		m_explosionSound = GetComponents<AudioSource>()[1];

		GameObject gui = (GameObject)Instantiate(m_guiObj);
		
		// Searches only the direct children of the GUI's GUICamera for the menu and panel objects.
		foreach(Transform childObj in gui.transform)
		{
			if(childObj.name == "GUICamera")
			{
				foreach(Transform child in childObj)
				{
					if(child.name == "PanalMethods")
					{
						child.gameObject.GetComponent<MenuInvokeMethods>().SetMenuMethodsStuff(transform.parent.gameObject, GetComponent<Helecopter>(), m_endPlatform.GetComponent<Ending>());
					}
					
					if(child.name == "PanelManager")
					{
						m_endPlatform.GetComponent<Ending>().SetPanalMan(child.gameObject);
					}
				}
			}
		}
		
		// The shield is spawned 0.29 above and parented here, so BubbleShield and BubbleCollision
		// can reach this script through their parents.
		GameObject bubble =  (GameObject)Instantiate(m_bubbleShield, new Vector3(transform.position.x, transform.position.y + 0.29f, transform.position.z), Quaternion.identity);
		bubble.transform.parent = transform;
		bubble.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

		GetComponent<BaddieBlaster>().SetupBlaster(this);

		m_boostStars = (GameObject)Instantiate(m_starParticleObj, transform.position, Quaternion.identity);
		m_boostStars.transform.parent = gameObject.transform;
		
		m_boostStars.GetComponent<TrailRenderer>().enabled = false;

		// Must run before the first Update, because it sets the base speeds that Translations
		// eases back to.
		SwitchUpgrades();


        Transform[] planes = transform.parent.gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform obj in planes)
        {
            if (obj.gameObject.tag == "Roof")
            {
                // Every Roof-tagged object under this helicopter's parent, however deeply nested,
                // is moved to layer 11.
                obj.gameObject.layer = 11;
            }
        }

	}
	
	void Update () 
	{
	
		// Until CanTakeOff is true, each frame starts another PauseInput and ignores input. The
		// first wait to finish sets the flag after 0.5 s.
		if(!CanTakeOff)
		{
			StartCoroutine("PauseInput");
			return;
		}

		if(!m_alive)
		{
			// The lose flag rises once the body sleeps, either on its own or when KillCopter
			// forces it 3 s after Hit.
			if(m_heleRigid.IsSleeping())
				m_loseScreen = true;

			return;
		}
		
		// Rotations uses the lift and bank left by the previous frame. The two move methods then
		// update them, and Translations writes the result into the velocity.
		Rotations();
		LiftMove();
		HorizontalMove();
		
		Translations();

		// The level timer runs only after the first lift.
		if(m_liftOff)
			m_levelTimer += Time.deltaTime;

		CheckBoostFinished();

	}

	private IEnumerator PauseInput()
	{
		yield return new WaitForSeconds(0.5f);
		CanTakeOff = true;
	}

	// Custom methods
	public void HorizontalMove()
	{
		if(!m_liftOff) return;
		
		if(m_rightMove)
		{
			// Holding right adds m_horizontalSpeed per second with no cap. On release, the value
			// decays toward 0; at 60 fps with an offset of 1, each frame keeps 59/60 of it.
			m_horizontalMove += m_horizontalSpeed * Time.deltaTime;
			m_rotationZ = Mathf.Lerp(m_rotationZ, 30, 1.5f* Time.deltaTime);
		}
		else if(m_horizontalMove > 0)
		{
			m_horizontalMove = Mathf.Lerp(m_horizontalMove, 0, Time.deltaTime * m_upgradeHorizOffset);
			m_rotationZ = Mathf.Lerp(m_rotationZ, 0, 2f* Time.deltaTime);
		}
		
		if(m_leftMove)
		{
			m_horizontalMove -= m_horizontalSpeed * Time.deltaTime;
			m_rotationZ = Mathf.Lerp(m_rotationZ, -30, 1.5f* Time.deltaTime);
		}
		else if(m_horizontalMove < 0)
		{
			m_horizontalMove = Mathf.Lerp(m_horizontalMove, 0, Time.deltaTime * m_upgradeHorizOffset);
			m_rotationZ = Mathf.Lerp(m_rotationZ, 0, 2f* Time.deltaTime);
		}
	}
	
	public void LiftMove()
	{
        // While held, lift eases toward +8.5, but not while on fire. After release it eases toward
        // -8.5, so the helicopter sinks. With m_liftSpeed 4 at 60 fps, the first frame from 0
        // reaches about 0.57.
        if (m_liftMove && m_currentLiftAmount < m_maxLift && !m_onFire)
        {
			m_currentLiftAmount = Mathf.Lerp(m_currentLiftAmount, m_maxLift, m_liftSpeed *Time.deltaTime);
			
			m_bladeSound.pitch = Mathf.Lerp(m_bladeSound.pitch, 1.7f, Time.deltaTime * 0.8f);
			
			if(!m_landing)
				m_tailRotation = Mathf.Lerp(m_tailRotation, 7, 1f * Time.deltaTime);
			
			// m_liftOff is never cleared here, so the first press starts flight for good.
			m_liftOff = true;
		}
		
		else if(m_liftOff )
		{
			if(m_currentLiftAmount > -m_maxLift)
			{
				m_currentLiftAmount = Mathf.Lerp(m_currentLiftAmount, -m_maxLift, m_liftSpeed *Time.deltaTime);
				
				m_bladeSound.pitch = Mathf.Lerp(m_bladeSound.pitch, 0.4f, Time.deltaTime * 0.8f);
			}
			
			if(!m_landing)
				m_tailRotation = Mathf.Lerp(m_tailRotation, -3.5f, 1f * Time.deltaTime);
		}
		
	}
	
	private void Rotations()
	{
		// The propeller spins at 360 degrees per second plus 90 for each lift unit above zero, so
		// full lift of 8.5 gives 1125.
		m_prop.transform.Rotate(Vector3.up, (360 +(90*Mathf.Max(0, m_currentLiftAmount))) * Time.deltaTime);

        if (!m_onFire)
        {
            // Banking also turns the nose slightly: a bank of 30 gives a yaw of 168.
            transform.rotation = Quaternion.Euler(-m_tailRotation, 180 + -m_rotationZ / 2.5f, m_rotationZ);
        }
        else
        {
            // While on fire, the rotation is no longer set directly; the body is spun about y
            // instead.
            m_heleRigid.angularVelocity = new Vector3(0, 180, 0);
        }
	}
	
	private void StartRotation()
	{
		transform.Rotate(Vector3.up, 180* Time.deltaTime);
	}
	
	private void Translations()
	{
		// Forward speed eases back to its base unless the helicopter is landing or boosting, which
		// undoes bubble pushes and boosts.
		if(!m_landing && !m_boosting)
			m_accelSpeed = Mathf.Lerp(m_accelSpeed, m_origAccellSpeed, Time.deltaTime);
		
		if(m_boosting)
		{
			// While boosting, lift eases 5 faster and forward speed eases toward 20.
			m_liftSpeed = m_origLift +5;
			m_accelSpeed = Mathf.Lerp(m_accelSpeed, 20, Time.deltaTime);
		}
		else
		{
			m_liftSpeed = m_origLift;
		}
		
		if(m_liftOff)
		{
			m_velocity.x = m_horizontalMove;
			m_velocity.y = m_currentLiftAmount;
			m_velocity.z = m_accelSpeed;
		}
		else
		{
			// Before lift-off the velocity is zero, so the helicopter sits on the platform.
			m_velocity = Vector3.zero;
		}
		
		m_heleRigid.velocity = m_velocity;
	}
	
	public void Hit(Collision _object)
	{
		m_explosionSound.Play();
		
		Instantiate(m_explosion1, transform.position, Quaternion.identity);
		Instantiate(m_explosion2, transform.position, Quaternion.identity);
		Instantiate(m_explosion3, transform.position, Quaternion.identity);
		
		m_heleRigid.useGravity = true;
		m_propRigid.useGravity = true;
		
		// The parent check means the propeller is thrown only once, with 50 times the last
		// velocity and the random spin.
		if(m_prop.transform.parent != null)
		{
			m_propRigid.isKinematic = false; 
			m_propRigid.AddForce(m_velocity * 50);
			m_propRigid.angularVelocity = m_angVel;
			m_prop.transform.parent = null;
		}
		
		m_bladeSound.enabled = false;
		
		StartCoroutine("KillCopter");
		// Update stops flight from the next frame.
		m_alive = false;
		
	}
	
	IEnumerator KillCopter()
	{
		yield return new WaitForSeconds(3.0f);
		
		if(!m_heleRigid.IsSleeping())
			m_heleRigid.Sleep();
	}

	public void StartLanding(float _endPosition)
	{
		m_landing = true;
		m_accelSpeed = 0;
		
		// Each call moves a share of the remaining z distance equal to deltaTime × 0.63; 10 units
		// at 60 fps gives 0.105. The method must be called every frame.
		float moveZ = Mathf.Lerp(transform.position.z, _endPosition, Time.deltaTime * 0.63f);
		
		transform.Translate(Vector3.forward * (moveZ - transform.position.z), Space.World);
		
		if(m_landingAnim)
		{
			m_tailRotation = Mathf.Lerp(m_tailRotation, -30, Time.deltaTime * 2.5f);
		}
		else
			m_tailRotation = Mathf.Lerp(m_tailRotation, 0, 2f * Time.deltaTime);
		
		// Once the tilt reaches -29 or less, m_landingAnim turns false permanently and the tail
		// eases back to 0; BubbleShield drops the shield at this point.
		if(m_tailRotation <= -29)
			m_landingAnim = false;
		
		
	}

	public void KillHelecopter()
	{
		gameObject.SetActive(false);
	}

	public bool GetActive()
	{
		return gameObject.active;
	}

	public float GetHover()
	{
		return m_currentLiftAmount;
	}

	public bool GetAlive()
	{
		return m_alive;
	}

	public string GetLevelTimeString()
	{
		// Formats to two decimals, e.g. 12.3456 becomes "12.35".
		return m_levelTimer.ToString("f2");
	}

	public float GetLevelTime()
	{
		return m_levelTimer;
	}

	public void SetLift(float _value)
	{
		m_currentLiftAmount = _value;
	}

	public void SetHorizSpeed(float _Value)
	{
		m_horizontalMove = _Value;
	}

	public float GetHorizSpeed()
	{
		return m_horizontalMove;
	}

	public float GetAccelSpeed()
	{
		return m_accelSpeed;
	}

	public void SetAccellSpeed(float _speed)
	{
		m_accelSpeed = _speed;
	}

	public bool GetLoseScreen()
	{
		return m_loseScreen;
	}

	public void SetLoseScreen()
	{
		// This only clears the flag; Update is what raises it.
		m_loseScreen = false;
	}

	public bool GetLandinAnim()
	{
		return m_landingAnim;
	}

	public bool GetLandingStarted()
	{
		return m_landing;
	}

	public void SetBubbleActive(bool _state)
	{
		m_bubbleActive = _state;
	}
	
	public bool GetBubbleActive()
	{
		return m_bubbleActive;
	}

	public float GetLevelDistance()
	{
		return m_endPlatform.transform.position.z - m_startPlatform.transform.position.z;
	}

	public Vector3 GetVelocity()
	{
		return m_velocity;
	}

	public void SetVelocity(Vector3 _vel)
	{
		m_velocity = _vel;
	}

	public void SetKinimetic(bool _state)
	{
		m_heleRigid.isKinematic = _state;
	}

	public void CheckBestLevelTime()
	{
		// A stored best of zero or less is treated as no record, so the first finish is always
		// saved.
		if(m_levelTimer < m_bestLevelTime || m_bestLevelTime <= 0)
			StageController.Instance.SetBestTime(m_levelTimer);
	}

	public void Boost()
	{
		m_boosting = true; 
		m_boostStars.GetComponent<TrailRenderer>().enabled = true;
		// Each star adds 2 s to the current window without resetting the timer, so two stars in
		// one boost last 4 s from the first.
		m_boostLength += m_origBoostLength;
	}

	public bool GetBoosting()
	{
		return m_boosting;
	}

	private void CheckBoostFinished()
	{
		if(m_boosting)
			m_boostTimer += Time.deltaTime;
		
		// When not boosting, both the length and the timer are 0, so this branch does not fire.
		if(m_boostTimer > m_boostLength)
		{
			m_boostStars.GetComponent<TrailRenderer>().enabled = false;
			m_boostLength = 0;
			m_boostTimer = 0;
			m_boosting = false;
		}
	}

    public void SetOnFire()
    {
        // Being on fire blocks climbing and replaces steering with a spin; m_alive is left
        // unchanged.
        m_onFire = true;

        Instantiate(m_explosion1, transform.position, Quaternion.identity);
        Instantiate(m_explosion2, transform.position, Quaternion.identity);
        Instantiate(m_explosion3, transform.position, Quaternion.identity);
				
		GameObject fireSmoke = (GameObject) Instantiate(m_onFireSmoke, transform.position, Quaternion.identity);
		fireSmoke.transform.parent = transform;
    }

	private void SwitchUpgrades()
	{
		// Each pattern's children are switched off first. A name other than the four cases leaves
		// them all off and keeps the default speeds.
		string copter = PlayerPrefs.GetString("SelectedCopter");

        foreach (Transform helePattern in m_upgrades.transform)
        {
            foreach (Transform copterPattern in helePattern.transform)
            {
                copterPattern.gameObject.SetActive(false);
            }
            switch (copter)
            {
                case "DefualtCopter":
                    {
                        m_upgradeHorizOffset = 1f;

                        foreach (Transform upgradeObj in helePattern.transform)
                        {
                            upgradeObj.gameObject.SetActive(false);
                        }

                    }
                    break;

                case "ProCopter":
                    {
		                foreach (Transform upgradeObj in helePattern.transform)
		                {
			                // Every child of a pattern is enabled only when that pattern's own
			                // name matches.
			                if(helePattern.name.Equals("agilityupgrade1"))
                                upgradeObj.gameObject.SetActive(true);
			                else 
				                upgradeObj.gameObject.SetActive(false);
		                }

                        m_horizontalSpeed = 40;
		                // This uses the frame time at Start: at 1/60 s it gives 1.33, and the 30
		                // variant gives 1.5.
		                m_upgradeHorizOffset = 1f + (20 * Time.deltaTime);
                    }
                    break;

                case "SuperCopter":
                    {
		                foreach (Transform upgradeObj in helePattern.transform)
		                {
			                if(helePattern.name.Equals("agilityupgrade1") || helePattern.name.Equals("speedupgrade1"))
                                upgradeObj.gameObject.SetActive(true);
			                else 
				                upgradeObj.gameObject.SetActive(false);
		                }

                        m_horizontalSpeed = 40;
		                m_upgradeHorizOffset = 1f + (20 * Time.deltaTime);
                        m_accelSpeed = 9;
                        m_liftSpeed = 8;
                    }
                    break;

                case "CrazyCopter":
                    {
		                foreach (Transform upgradeObj in helePattern.transform)
		                {
			                if(helePattern.name.Equals("agilityupgrade2") || helePattern.name.Equals("speedupgrade2"))
                                upgradeObj.gameObject.SetActive(true);
			                else 
				                upgradeObj.gameObject.SetActive(false);
		                }

                        m_horizontalSpeed = 50;
		                m_upgradeHorizOffset = 1f + (30 * Time.deltaTime);
                        m_accelSpeed = 13.5f;
                        m_liftSpeed = 11;
                    }
                    break;
            }
        }

        // Captured after the upgrade, these are the bases that Translations returns to.
        m_origAccellSpeed = m_accelSpeed;
        m_origLift = m_liftSpeed;
    }
}
