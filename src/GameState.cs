/// <summary>
/// What the Theme scene is doing; GameManager.CurrentGameState holds it.
/// </summary>
public enum GameState
{
	mainMenuState,
	tutorialState,
	playState,
	offerContinueState,
	gameOverState,
	openingSceneState
}
