using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The course list: each course opens once the one before it was won and shows its saved stars;
/// its button loads it.
/// </summary>
public class LevelSelect : MonoBehaviour
{
	[System.Serializable]
	public class Level
	{
		public GameObject prefab;
		public Button button;
		public GameObject[] stars;
	}

	public Level[] levels;
	public int lvlSelect;
	GameObject lastLoaded;

	private static LevelSelect instance;
	public static LevelSelect Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType<LevelSelect> ();
			return instance;
		}
	}

	/// <summary>
	/// Course 0 is always open; the others once GameData unlocked them.
	/// </summary>
	public void LoadLeveis ()
	{
		for (int i = 0; i < levels.Length; i++) {
			levels [i].button.interactable = i == 0 || GameData.LoadLevelUnlock (i);
			for (int j = 0; j < levels [i].stars.Length; j++) {
				levels [i].stars [j].SetActive (j < GameData.LoadStar (i));
			}
		}
	}

	public void clickLevel (int _id)
	{
		lvlSelect = _id;
		UIManager.instance.disableAllUI ();
		ResetLevel ();
	}

	public void ResetLevel ()
	{
		lastLoaded = Instantiate (levels [lvlSelect].prefab, Vector3.zero, Quaternion.identity) as GameObject;
	}

	public void DestroyLastLoadedLevel ()
	{
		Destroy (lastLoaded);
	}
}
