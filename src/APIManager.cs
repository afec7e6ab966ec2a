/*
 * Starts the app's services: it hears the result of initializing the Facebook provider through the
 * social manager, then initializes the store and listens for whether billing is supported; the
 * handlers only write log messages.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Soomla.Store;

public class APIManager : Singleton<APIManager> 
{
	// Use this for initialization
	void Awake () {
        DestroIfDuplicate(this);
	}

    void Start()
    {
        // Subscribed before Init, since Init passes on only the handlers present at that moment.
        SocialAPIManager.Instance.OnInit += OnInit;
        SocialAPIManager.Instance.Init(SocialProvider.Facebook);

        StoreAPIManager.Instance.Init();
        StoreEvents.OnBillingNotSupported += OnBillingNotSupported;
        StoreEvents.OnBillingSupported += OnBillingSupported;        
    }

    public void OnInit(bool isSuccess, bool isLogin, string userId)
    {
        if (isSuccess)
        {
            Debug.Log("Init Success");
            if (isLogin)
            {
                Debug.Log("Has been login  UserId : " + userId);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnBillingSupported()
    {
        Debug.Log("Billing supported!");
    }

    private void OnBillingNotSupported()
    {
        Debug.Log("Billing not supported!");
    }
}
