/// <summary>
/// The game's four states: running, paused, game over and completed.
/// </summary>
public enum GameState
{
	RUNNING,
	PAUSED,
	GAME_OVER,
	COMPLETED
}
