/*
 * Routes init, login and logout to the adapter registered for a provider and hands it the matching
 * event as the callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class SocialAPIManager : Singleton<SocialAPIManager>
{
    public delegate void OnInitCallback(bool isSuccess, bool isLogin, string userId);
    public delegate void OnLoginCallback(bool isLogin, string userID);
    public delegate void OnLogoutCallback(bool isLogout);

    public event OnInitCallback OnInit;
    public event OnLoginCallback OnLogin;
    public event OnLogoutCallback OnLogout;

    public Dictionary<SocialProvider, ISocialAPIAdapter> Adapters = new Dictionary<SocialProvider, ISocialAPIAdapter>();

    void Awake()
    {
        DestroIfDuplicate(this);
    }

    public void Init(SocialProvider provider)
    {
        // The event's handlers are passed as they stand now, and an unregistered provider makes
        // the dictionary lookup throw.
        Adapters[provider].Init(OnInit);
    }

    public void Login(SocialProvider provider)
    {
        Adapters[provider].Login(OnLogin);
    }

    public void Logout(SocialProvider provider)
    {
        Adapters[provider].Logout(OnLogout);
    }
}
