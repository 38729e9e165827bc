/// <summary>
/// Five item kinds plus NONE (5), meaning no item.
/// </summary>
public enum Item {
	MISSILE = 0,
	OIL = 1,
	TURBO = 2,
	BOMB = 3,
	STAR = 4,
	NONE = 5
}
