/// <summary>
/// Scenes that JFPlayerData can record the player as being in, through m_playerInScene.
/// </summary>
public enum GameScene
{
	MenuScene,
	GameOverScene,
}
