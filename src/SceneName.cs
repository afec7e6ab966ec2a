/// <summary>
/// One value per scene; scenes are loaded by these names.
/// </summary>
public enum SceneName {
	SplashLogo,
	SplashGame,
	Game
}
