/// <summary>
/// Five difficulty steps, from very easy (0) to very hard (4).
/// </summary>
public enum IALevel {
	VERY_EASY = 0,
	EASY = 1,
	NORMAL = 2,
	HARD = 3,
	VERY_HARD = 4
}
