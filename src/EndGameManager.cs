/*
 * Builds the end-of-race results screen and applies the player's rewards. CallEndLevel is the
 * entry point: it first runs SetPlayersPositions, which asks TrackController for each kart's place
 * and copies that kart's name, portrait and last three power-ups into the matching posEnd row,
 * then pays gold and stars and unlocks the next course through GameData. After that, CallEndLevel
 * checks two course-specific achievement rules. Place 1 is first, and every row index is the place
 * minus one. The racer names must be written before the player's row is renamed "Player", or the
 * generic name would overwrite it.
 */
using UnityEngine;
using System;

/// <summary>
/// Fills the results screen with the six racers by place, pays the player gold and stars and
/// unlocks the next course.
/// </summary>
public class EndGameManager : MonoBehaviour
{
	/// <summary>
	/// One row of the results table: a portrait, a name text and three burst images that show
	/// power-up icons.
	/// </summary>
	[System.Serializable]
	public class Posicoes
	{
		public UnityEngine.UI.Image imgPlayer;
		public UnityEngine.UI.Text txtPlayer;
		public UnityEngine.UI.Image burst1;
		public UnityEngine.UI.Image burst2;
		public UnityEngine.UI.Image burst3;


	}

	/// <summary>
	/// Indexed by place minus one, so entry 0 is first place; six entries are read.
	/// </summary>
	public Posicoes[] posEnd;
	/// <summary>
	/// Portraits, picked by each kart's st.idTexture.
	/// </summary>
	public Sprite[] sptPlayer;
	/// <summary>
	/// Power-up icons, picked by the integer value of a kart's lastItems entry.
	/// </summary>
	public Sprite[] sptPowerUP;
	public UnityEngine.UI.Text gold;
	/// <summary>
	/// newCourse is shown when the player wins, getFirst when they do not; exactly one of the two
	/// is active afterwards, and only on courses below 6.
	/// </summary>
	public GameObject newCourse, getFirst;
	/// <summary>
	/// Shown only when a course after the current one exists in LevelSelect.levels.
	/// </summary>
	public GameObject btnNext;

	
	// Use this for initialization
	void Start ()
	{
	}

	/// <summary>
	/// Fills the table and pays rewards first, then reads the player's place again for the
	/// achievement checks.
	/// </summary>
	public void CallEndLevel ()
	{
		SetPlayersPositions ();

		int pl = TrackController.Instance.GetPlayerPlace ();
		// On course 0, places 1 to 3 unlock achievement 10; on course 5, only first place unlocks
		// achievements 11 and 12; other courses unlock none here.
		if (LevelSelect.Instance.lvlSelect == 0) {
			if (pl < 4) {
				GameData.UnlockAchiev (10);
			}
		} else if (LevelSelect.Instance.lvlSelect == 5) {
			if (pl == 1) {
				GameData.UnlockAchiev (11);
				GameData.UnlockAchiev (12);
			}
		}
	}



	/// <summary>
	/// Six passes, one per place, each testing all six karts. If two karts report the same place,
	/// the higher kart index writes last and wins. A place that no kart holds leaves that row as it
	/// was.
	/// </summary>
	void SetPlayersPositions ()
	{
		// Expects exactly six karts and places 1 to 6; each slot is written by whichever kart
		// holds that place.
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [0].kart.carID) == 1) {
			UpdateFirst (0);
		} 
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [1].kart.carID) == 1) {
			UpdateFirst (1);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [2].kart.carID) == 1) {
			UpdateFirst (2);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [3].kart.carID) == 1) {
			UpdateFirst (3);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [4].kart.carID) == 1) {
			UpdateFirst (4);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [5].kart.carID) == 1) {
			UpdateFirst (5);
		}

		// Second-place pass; it follows the same pattern as the first.
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [0].kart.carID) == 2) {
			UpdateSecond (0);
		} 
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [1].kart.carID) == 2) {
			UpdateSecond (1);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [2].kart.carID) == 2) {
			UpdateSecond (2);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [3].kart.carID) == 2) {
			UpdateSecond (3);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [4].kart.carID) == 2) {
			UpdateSecond (4);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [5].kart.carID) == 2) {
			UpdateSecond (5);
		}

		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [0].kart.carID) == 3) {
			UpdateTres (0);
		} 
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [1].kart.carID) == 3) {
			UpdateTres (1);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [2].kart.carID) == 3) {
			UpdateTres (2);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [3].kart.carID) == 3) {
			UpdateTres (3);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [4].kart.carID) == 3) {
			UpdateTres (4);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [5].kart.carID) == 3) {
			UpdateTres (5);
		}

		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [0].kart.carID) == 4) {
			UpdateQuatro (0);
		} 
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [1].kart.carID) == 4) {
			UpdateQuatro (1);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [2].kart.carID) == 4) {
			UpdateQuatro (2);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [3].kart.carID) == 4) {
			UpdateQuatro (3);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [4].kart.carID) == 4) {
			UpdateQuatro (4);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [5].kart.carID) == 4) {
			UpdateQuatro (5);
		}

		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [0].kart.carID) == 5) {
			UpdateCinco (0);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [1].kart.carID) == 5) {
			UpdateCinco (1);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [2].kart.carID) == 5) {
			UpdateCinco (2);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [3].kart.carID) == 5) {
			UpdateCinco (3);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [4].kart.carID) == 5) {
			UpdateCinco (4);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [5].kart.carID) == 5) {
			UpdateCinco (5);
		}

		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [0].kart.carID) == 6) {
			UpdateSeis (0);
		} 
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [1].kart.carID) == 6) {
			UpdateSeis (1);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [2].kart.carID) == 6) {
			UpdateSeis (2);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [3].kart.carID) == 6) {
			UpdateSeis (3);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [4].kart.carID) == 6) {
			UpdateSeis (4);
		}
		if (TrackController.Instance.GetMyPlace (TrackController.Instance.karts [5].kart.carID) == 6) {
			UpdateSeis (5);
		}

		// The level-select panel is turned on here and off at the end of this method, so
		// UnlockLevel and LoadLeveis run while it is active.
		UIManager.instance.UISelectLevel.SetActive(true);

		// Courses 6 and up give no reward and unlock nothing.
		if (LevelSelect.Instance.lvlSelect < 6) {
			// Read once; this value drives both the unlock branch and the reward branch below.
			int myPos = TrackController.Instance.GetPlayerPlace ();
			Debug.Log (myPos.ToString ());
			if (myPos == 1) {
				getFirst.SetActive (false);
				newCourse.SetActive (true);
				// For example, with six levels and lvlSelect 5, the test is 6 < 6, so the button
				// is hidden on the last course.
				btnNext.SetActive (LevelSelect.Instance.lvlSelect + 1 < LevelSelect.Instance.levels.Length);

				int levelLiberado = LevelSelect.Instance.lvlSelect + 1;
				Debug.Log ("Liberou o level " + levelLiberado);

				Debug.Log (LevelSelect.Instance.lvlSelect.ToString());

				// The course after the current one is unlocked first, and LoadLeveis runs
				// afterwards while the level-select panel is still active.
				GameData.UnlockLevel (LevelSelect.Instance.lvlSelect + 1);
				LevelSelect.Instance.LoadLeveis ();
			} else {
				// Any place but first shows the prompt, and nothing is unlocked.
				getFirst.SetActive (true);
				newCourse.SetActive (false);
			}


			if (myPos == 1) {
				// Gold rises by 5 per course index, e.g. first place on course 2 gives 20 + 10 =
				// 30.
				int valores1 = 20 + LevelSelect.Instance.lvlSelect * 5;

				// Stars are saved under TrackController.iLevel, while the gold amount scales with
				// LevelSelect.lvlSelect.
				GameData.SaveStar (TrackController.Instance.iLevel, 3);
				GameData.AddCoins (valores1);
				gold.text = "+" + valores1.ToString () + " GOLD!";
				// Only the player's own slot name is replaced with "Player", after the racer names
				// were filled above.
				posEnd [0].txtPlayer.text = "Player";

			}
			if (myPos == 2) {
				// Second place: 10 + 5 per course index, e.g. 20 gold on course 2, and two stars.
				int valores2 = 10 + LevelSelect.Instance.lvlSelect * 5;

				GameData.SaveStar (TrackController.Instance.iLevel, 2);
				GameData.AddCoins (valores2);
				gold.text = "+" + valores2.ToString () + " GOLD!";
				posEnd [1].txtPlayer.text = "Player";

			}
			if (myPos == 3) {
				// Third place: 5 + 5 per course index, e.g. 5 gold on course 0, and one star.
				int valores3 = 5 + LevelSelect.Instance.lvlSelect * 5;

				GameData.SaveStar (TrackController.Instance.iLevel, 1);
				GameData.AddCoins (valores3);

				gold.text = "+" + valores3.ToString () + " GOLD!";
				posEnd [2].txtPlayer.text = "Player";

			}
			// Fourth and fifth place get the same gold and no star.
			if (myPos == 4) {
				// 2 + 5 per course index, e.g. 17 gold on course 3.
				int valores4 = 2 + LevelSelect.Instance.lvlSelect * 5;

				GameData.AddCoins (valores4);

				gold.text = "+" + valores4.ToString () + " GOLD!";
				posEnd [3].txtPlayer.text = "Player";

			}
			if (myPos == 5) {
				int valores5 = 2 + LevelSelect.Instance.lvlSelect * 5;

				GameData.AddCoins (valores5);

				gold.text = "+" + valores5.ToString () + " GOLD!";
				posEnd [4].txtPlayer.text = "Player";

			}
			if (myPos == 6) {
				// Sixth place: 1 + 5 per course index, the smallest amount, e.g. 1 gold on course
				// 0.
				int valores6 = 1 + LevelSelect.Instance.lvlSelect * 5;

				GameData.AddCoins (valores6);

				gold.text = "+" + valores6.ToString () + " GOLD!";
				posEnd [5].txtPlayer.text = "Player";

			}

		}

		// Panel turned off again, whether or not the reward block ran.
		UIManager.instance.UISelectLevel.SetActive(false);

	}

	/// <summary>
	/// Each lastItems entry is cast to an index into sptPowerUP, so each kart needs at least three
	/// entries within that array.
	/// </summary>
	void UpdateFirst (int carID)
	{
		// The carID argument is an index into TrackController.karts, not the kart's own carID
		// field; the callers pass 0 to 5.
		posEnd [0].txtPlayer.text = TrackController.Instance.karts [carID].kart.st.txtName;
		posEnd [0].imgPlayer.sprite = sptPlayer [TrackController.Instance.karts [carID].kart.st.idTexture];
		// The three bursts show lastItems 0, 1 and 2 in order; any item value at or above
		// sptPowerUP.Length throws.
		posEnd [0].burst1.sprite = sptPowerUP [(int)TrackController.Instance.karts [carID].kart.lastItems [0]];
		posEnd [0].burst2.sprite = sptPowerUP [(int)TrackController.Instance.karts [carID].kart.lastItems [1]];
		posEnd [0].burst3.sprite = sptPowerUP [(int)TrackController.Instance.karts [carID].kart.lastItems [2]];
	}

	/// <summary>
	/// Same as UpdateFirst but writes row 1, the second-place row.
	/// </summary>
	void UpdateSecond (int carID)
	{
		posEnd [1].txtPlayer.text = TrackController.Instance.karts [carID].kart.st.txtName;
		posEnd [1].imgPlayer.sprite = sptPlayer [TrackController.Instance.karts [carID].kart.st.idTexture];
		posEnd [1].burst1.sprite = sptPowerUP [(int)TrackController.Instance.karts [carID].kart.lastItems [0]];
		posEnd [1].burst2.sprite = sptPowerUP [(int)TrackController.Instance.karts [carID].kart.lastItems [1]];
		posEnd [1].burst3.sprite = sptPowerUP [(int)TrackController.Instance.karts [carID].kart.lastItems [2]];
	}

	/// <summary>
	/// Same as UpdateFirst but writes row 2, for third place.
	/// </summary>
	void UpdateTres (int carID)
	{
		posEnd [2].txtPlayer.text = TrackController.Instance.karts [carID].kart.st.txtName;
		posEnd [2].imgPlayer.sprite = sptPlayer [TrackController.Instance.karts [carID].kart.st.idTexture];
		posEnd [2].burst1.sprite = sptPowerUP [(int)TrackController.Instance.karts [carID].kart.lastItems [0]];
		posEnd [2].burst2.sprite = sptPowerUP [(int)TrackController.Instance.karts [carID].kart.lastItems [1]];
		posEnd [2].burst3.sprite = sptPowerUP [(int)TrackController.Instance.karts [carID].kart.lastItems [2]];
	}

	/// <summary>
	/// Writes row 3, for fourth place.
	/// </summary>
	void UpdateQuatro (int carID)
	{
		posEnd [3].txtPlayer.text = TrackController.Instance.karts [carID].kart.st.txtName;
		posEnd [3].imgPlayer.sprite = sptPlayer [TrackController.Instance.karts [carID].kart.st.idTexture];
		posEnd [3].burst1.sprite = sptPowerUP [(int)TrackController.Instance.karts [carID].kart.lastItems [0]];
		posEnd [3].burst2.sprite = sptPowerUP [(int)TrackController.Instance.karts [carID].kart.lastItems [1]];
		posEnd [3].burst3.sprite = sptPowerUP [(int)TrackController.Instance.karts [carID].kart.lastItems [2]];
	}

	/// <summary>
	/// Writes row 4, for fifth place.
	/// </summary>
	void UpdateCinco (int carID)
	{
		posEnd [4].txtPlayer.text = TrackController.Instance.karts [carID].kart.st.txtName;
		posEnd [4].imgPlayer.sprite = sptPlayer [TrackController.Instance.karts [carID].kart.st.idTexture];
		posEnd [4].burst1.sprite = sptPowerUP [(int)TrackController.Instance.karts [carID].kart.lastItems [0]];
		posEnd [4].burst2.sprite = sptPowerUP [(int)TrackController.Instance.karts [carID].kart.lastItems [1]];
		posEnd [4].burst3.sprite = sptPowerUP [(int)TrackController.Instance.karts [carID].kart.lastItems [2]];
	}

	/// <summary>
	/// Writes row 5, the last row; posEnd needs at least six entries for this to work.
	/// </summary>
	void UpdateSeis (int carID)
	{
		posEnd [5].txtPlayer.text = TrackController.Instance.karts [carID].kart.st.txtName;
		posEnd [5].imgPlayer.sprite = sptPlayer [TrackController.Instance.karts [carID].kart.st.idTexture];
		posEnd [5].burst1.sprite = sptPowerUP [(int)TrackController.Instance.karts [carID].kart.lastItems [0]];
		posEnd [5].burst2.sprite = sptPowerUP [(int)TrackController.Instance.karts [carID].kart.lastItems [1]];
		posEnd [5].burst3.sprite = sptPowerUP [(int)TrackController.Instance.karts [carID].kart.lastItems [2]];
	}
}
