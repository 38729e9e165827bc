/*
 * Switches between the menu, shop, level-select, pause, in-game and end-of-level panels, and ties
 * each switch to music, ads and level loading. Start sets the opening panels, caches the
 * LevelSelect component, schedules the banner and signs in to Google Play Games. Restart,
 * next-level and home destroy the current level through LevelSelect and reset the pause state,
 * while clickPause toggles Time.timeScale between 0 and 1.
 */
using UnityEngine;

using AppodealAds.Unity.Api;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class UIManager : MonoBehaviour {

	public GameObject UIMain, UIShop, UISelectLevel, UIEndLevel, UIPause, UIGame, Kart;

	public static UIManager instance;
	LevelSelect levels;

	public bool pausedGame = false;
	
	// Use this for initialization
	void Start () {
		instance = this;
		
		UIMain.SetActive(true);
		UISelectLevel.SetActive(false);
		UIShop.SetActive(false);

		// Enabling the panel once before reading LevelSelect lets its components run Awake and
		// OnEnable; it is then hidden again.
		UISelectLevel.SetActive(true);
		
		levels = UISelectLevel.GetComponent<LevelSelect>();
		UISelectLevel.SetActive(false);


		UIPause.SetActive(false);
		UIGame.SetActive(false);

		// showb is called by name two seconds of scaled time later, so renaming it breaks this
		// call.
		Invoke("showb", 2f);

		PlayGamesPlatform.Activate();
		
		// The sign-in result is not acted on.
		Social.localUser.Authenticate ((bool success) => {
			
		});
	}
	
	public void showb() {
			ADControll.instance.showBanner();
	}
	#region Buttons

	public void clickPlay () {
		UIMain.SetActive(false);
		UISelectLevel.SetActive(true);
		UIShop.SetActive(false);

		LevelSelect.Instance.LoadLeveis();
	}

	public void clickRanking () {
		
		Social.ShowLeaderboardUI();
	}
	
	public void clickAchiev () {
		Social.ShowAchievementsUI();
	}

	public void showINt () {
		ADControll.instance.showIntersticial();
	}

	public void clickShop () {
		UIMain.SetActive(false);
		UISelectLevel.SetActive(false);
		UIShop.SetActive(true);
		AudioController.Instance.PlayMusic("Store");
		ShopManager.instance.shopReload();
		ADControll.instance.hideBanner();
	}

	public void clickBackShop () {
		UIMain.SetActive(true);
		UISelectLevel.SetActive(false);
		UIShop.SetActive(false);
		AudioController.Instance.PlayMusic("Intro");
		ADControll.instance.showBanner();
	}

	public void clickBackSelectLevel () {
		UIMain.SetActive(true);
		UISelectLevel.SetActive(false);
		UIShop.SetActive(false);
	}

	public void clickRewardVideo() {
		ADControll.instance.showRewardVideo();
	}
	public void disableAllUI () {


		UIMain.SetActive(false);
		UIShop.SetActive(false);
		UISelectLevel.SetActive(false);
		Kart.SetActive(false);
		UIPause.SetActive(false);
		UIGame.SetActive(true);
		ADControll.instance.hideBanner();
	}

	public void showUIEndLevel () {
		UIEndLevel.SetActive(true);
		UIEndLevel.SendMessage("CallEndLevel");
		AudioController.Instance.PlayMusic("Endstage");
	}

	public void clickNextLevel () {
		// Advances the level index before clickRestart, so the restart loads the next level.
		levels.lvlSelect++;
		clickRestart();
	}

	public void clickRestart () {
		pausedGame = false;
		// Time scale is restored first because Invoke uses scaled time, and the 0.1-second
		// RestartLevel call would never fire while the game is paused at 0.
		Time.timeScale = 1;
		ADControll.instance.showIntersticial();
		levels.DestroyLastLoadedLevel();
		Invoke("RestartLevel",0.1f);
		UIEndLevel.SetActive(false);
		UIPause.SetActive(false);
		UIGame.SetActive(true);
	}

	void RestartLevel () {
		
		levels.ResetLevel();
	}

	public void clickHome () {
		pausedGame = false;
		Time.timeScale = 1;
		ADControll.instance.showIntersticial();
		levels.DestroyLastLoadedLevel();
		Kart.SetActive(true);
		UIMain.SetActive(true);
		UISelectLevel.SetActive(false);
		UIShop.SetActive(false);
		UIEndLevel.SetActive(false);
		UIEndLevel.SetActive(false);
		UIPause.SetActive(false);
		UIGame.SetActive(false);
		AudioController.Instance.PlayMusic("Intro");

	}

	public void clickShowAchiev () {
		Social.ShowAchievementsUI();
	}
	

	public void clickShowRanking () {
		Social.ShowLeaderboardUI();

	}

	public void clickPause () {
		if (pausedGame)
		{
			pausedGame = false;
			Time.timeScale = 1;
			UIPause.SetActive(false);
			UIGame.SetActive(true);
		}
		else
		{
			pausedGame = true;
			Time.timeScale = 0;
			UIPause.SetActive(true);
			UIGame.SetActive(false);
		}
	}



	#endregion
}
