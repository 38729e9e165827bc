/// <summary>
/// Race phases: waiting, countdown, racing, finished and paused.
/// </summary>
public enum GameState {
	WAIT = 0,
	COUNTDOWN = 1,
	RACE = 2,
	END = 3,
	PAUSE = 4
}
