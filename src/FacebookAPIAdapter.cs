/*
 * Connects the social manager to the Facebook SDK: it registers itself as the Facebook adapter on
 * Awake, and Init, Login and Logout turn SDK results into the manager's callbacks. The SDK's
 * hide-game handler sets time scale to zero while the game is hidden and back to one when shown.
 */
using UnityEngine;

public class FacebookAPIAdapter : MonoBehaviour, ISocialAPIAdapter
{
    void Awake()
    {
        // Registers only if no Facebook adapter exists yet, so a second copy does not throw on a
        // duplicate key.
        if (SocialAPIManager.Instance.Adapters.ContainsKey(SocialProvider.Facebook) == false)
            SocialAPIManager.Instance.Adapters.Add(SocialProvider.Facebook, this);
    }

    public void Init(SocialAPIManager.OnInitCallback callback)
    {
        // If the SDK is already initialized, nothing runs and the callback is never invoked.
        if (FB.IsInitialized == false)
        {
            FB.Init(delegate()
            {
                if (FB.IsLoggedIn)
                {
                    if (callback != null)
                    {
                        callback(true, true, FB.UserId);
                    }
                }
                else
                {
                    if (callback != null)
                    {
                        callback(true, false, null);
                    }
                }
            }, delegate(bool isGameShown)
            {
                if (!isGameShown)
                {
                    Time.timeScale = 0;
                }
                else
                {
                    Time.timeScale = 1;
                }
            });
        }
    }

    private string Permission = "public_profile,user_friends,email";

    public void Login(SocialAPIManager.OnLoginCallback callback)
    {
        FB.Login(Permission, delegate(FBResult result)
        {
            if (FB.IsLoggedIn)
            {
                Debug.Log("fB Ligin,UserId:" + FB.UserId);
                if (callback != null)
                {
                    callback(true, FB.UserId);
                }                
            }
            else
            {
                if (callback != null)
                {
                    callback(false, null);
                }
                Debug.Log("User cancelled login");
            }
        });
    }

    public void Logout(SocialAPIManager.OnLogoutCallback callback)
    {
        FB.Logout();
        // Reports success right after FB.Logout, without checking the SDK state.
        if (callback != null)
        {
            callback(true);
        }
    }
}
