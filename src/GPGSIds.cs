/// <summary>
/// Twelve string constants keyed by readable names: eleven achievement identifiers and one
/// leaderboard identifier. They sit in a static class so callers can refer to each identifier by
/// name instead of repeating the literal. Being const, each value is fixed at compile time.
/// </summary>
public static class GPGSIds {
	public const string achievement_im_just_starting = "ACHIEVEMENT_ID_PLACEHOLDER_1";
	public const string leaderboard_millionaires = "LEADERBOARD_ID_PLACEHOLDER_1";
	public const string achievement_run_like_the_wind = "ACHIEVEMENT_ID_PLACEHOLDER_2";
	public const string achievement_we_can_rebuild_him = "ACHIEVEMENT_ID_PLACEHOLDER_3";
	public const string achievement_first_clothes = "ACHIEVEMENT_ID_PLACEHOLDER_4";
	public const string achievement_some_clothes = "ACHIEVEMENT_ID_PLACEHOLDER_5";
	public const string achievement_million_dollar = "ACHIEVEMENT_ID_PLACEHOLDER_6";
	public const string achievement_fabulous = "ACHIEVEMENT_ID_PLACEHOLDER_7";
	public const string achievement_fashionista = "ACHIEVEMENT_ID_PLACEHOLDER_8";
	public const string achievement_gone_in_many_seconds = "ACHIEVEMENT_ID_PLACEHOLDER_9";
	public const string achievement_full_wardrobe = "ACHIEVEMENT_ID_PLACEHOLDER_10";
	public const string achievement_my_kart_is_augmented = "ACHIEVEMENT_ID_PLACEHOLDER_11";
}
