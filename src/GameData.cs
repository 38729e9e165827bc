using UnityEngine;

/// <summary>
/// The player's saved progress in PlayerPrefs: coins, owned and equipped skins and karts, upgrade
/// levels, open courses with their stars, and the achievements reported to Play Games.
/// </summary>
public static class GameData
{
	public static int LoadCoins ()
	{
		return PlayerPrefs.GetInt ("Coins");
	}

	/// <summary>
	/// Also reports the new total to the millionaires leaderboard.
	/// </summary>
	public static void AddCoins (int _amount)
	{
		PlayerPrefs.SetInt ("Coins", LoadCoins () + _amount);
		Social.ReportScore (LoadCoins (), GPGSIds.leaderboard_millionaires, (bool success) => {
		});
	}

	public static void RemoveCoins (int _amount)
	{
		PlayerPrefs.SetInt ("Coins", LoadCoins () - _amount);
	}

	public static int LoadSkinSelect ()
	{
		return PlayerPrefs.GetInt ("SkinSelect");
	}

	public static void SelectSkin (int _id)
	{
		PlayerPrefs.SetInt ("SkinSelect", _id);
	}

	public static void AddSkin (int _id)
	{
		PlayerPrefs.SetString ("Skin" + _id, true.ToString ());
	}

	/// <summary>
	/// string.Empty until the skin is bought.
	/// </summary>
	public static string LoadSkinUnlock (int _id)
	{
		return PlayerPrefs.GetString ("Skin" + _id);
	}

	public static int LoadKart ()
	{
		return PlayerPrefs.GetInt ("KartSelect");
	}

	public static void SelectKart (int _id)
	{
		PlayerPrefs.SetInt ("KartSelect", _id);
	}

	public static void AddKart (int _id)
	{
		PlayerPrefs.SetString ("Kart" + _id, true.ToString ());
	}

	public static string LoadKartUnlock (int _id)
	{
		return PlayerPrefs.GetString ("Kart" + _id);
	}

	public static int LoadMotorUpgrade ()
	{
		return PlayerPrefs.GetInt ("Motor");
	}

	public static void AddMotorUpgrade ()
	{
		PlayerPrefs.SetInt ("Motor", LoadMotorUpgrade () + 1);
	}

	public static int LoadGearUpgrade ()
	{
		return PlayerPrefs.GetInt ("Gear");
	}

	public static void AddGearUpgrade ()
	{
		PlayerPrefs.SetInt ("Gear", LoadGearUpgrade () + 1);
	}

	public static int LoadTireUpgrade ()
	{
		return PlayerPrefs.GetInt ("Tire");
	}

	public static void AddTireUpgrade ()
	{
		PlayerPrefs.SetInt ("Tire", LoadTireUpgrade () + 1);
	}

	public static void UnlockLevel (int _id)
	{
		PlayerPrefs.SetInt ("Level" + _id, 1);
	}

	public static bool LoadLevelUnlock (int _id)
	{
		return PlayerPrefs.GetInt ("Level" + _id) == 1;
	}

	/// <summary>
	/// Keeps the best a course ever got: fewer stars than saved change nothing.
	/// </summary>
	public static void SaveStar (int _level, int _stars)
	{
		if (_stars > LoadStar (_level)) {
			PlayerPrefs.SetInt ("Star" + _level, _stars);
		}
	}

	public static int LoadStar (int _level)
	{
		return PlayerPrefs.GetInt ("Star" + _level);
	}

	/// <summary>
	/// Ids 10, 11 and 12 stand for the three achievements the results screen gives.
	/// </summary>
	public static void UnlockAchiev (int _id)
	{
		string[] achievs = {
			GPGSIds.achievement_im_just_starting,
			GPGSIds.achievement_run_like_the_wind,
			GPGSIds.achievement_gone_in_many_seconds
		};
		Social.ReportProgress (achievs [_id - 10], 100, (bool success) => {
		});
	}
}
