using UnityEngine;

/// <summary>
/// Persistent singleton pattern; a container object is created on first access if none exists.
/// </summary>
public class MonoBehaviourSingleton : MonoBehaviour
{
    //If you are using a monobehavior singleton
    private static MonoBehaviourSingleton mInstance = null;

    public static MonoBehaviourSingleton Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject container = new GameObject("MonoBehaviourSingleton_ClassContainer");
                mInstance = container.AddComponent<MonoBehaviourSingleton>();
            }
            return mInstance;
        }
    }

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void Awake()
    {
        // Kept across scene loads so the single instance survives.
        DontDestroyOnLoad(this);
        if (mInstance == null)
            mInstance = this;
    }


}
