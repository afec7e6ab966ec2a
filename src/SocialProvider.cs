/// <summary>
/// The social networks the game names; Facebook is its sole value.
/// </summary>
public enum SocialProvider
{
    Facebook
}
