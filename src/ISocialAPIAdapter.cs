/// <summary>
/// A sign-in back end; each call reports through a SocialAPIManager callback.
/// </summary>
public interface ISocialAPIAdapter
{
    void Init(SocialAPIManager.OnInitCallback callback);
    void Login(SocialAPIManager.OnLoginCallback callback);
    void Logout(SocialAPIManager.OnLogoutCallback callback);
}
