/*
 * Plays the game one job per test through the command host that GameTest wraps: the start menu,
 * the course list, race start and countdown, a full race, items, results, pause and course
 * navigation, the three shop tabs, upgrades carried into a race, ads, Play Games screens, audio
 * and HUD effects, with CarTests loading the separate "car" scene. Where a test needs saved
 * progress, it writes it through GameData before its first command. It then drives the game with
 * Do and Until and checks panel flags, components found in the scene and printed text. A bare
 * Printed() call throws away earlier output, so the next check sees only what the following
 * commands printed. Race() returns once the track is in RACE, so race tests start with the karts
 * already free to drive.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test for each job of the game, played from the start as a player would.
/// </summary>
public class JobTests : GameTest
{
	UIManager ui {
		get { return UIManager.instance; }
	}

	[Fact]
	public void Start_ShowsTheMenuWithIntroMusicPlayGamesAndThenTheBanner ()
	{
		Assert.True (ui.UIMain.activeSelf);
		Assert.All (new[] { ui.UIShop, ui.UISelectLevel, ui.UIEndLevel, ui.UIPause, ui.UIGame }, p => Assert.False (p.activeSelf));
		string start = Printed ();
		// The menu music's intro part must be printed ahead of its loop part.
		Assert.True (start.IndexOf ("Intro intro") < start.IndexOf ("Intro loop"));
		Assert.Contains ("[Play Games] activated", start);
		Assert.True (PlayGamesPlatform.Instance.authenticated);
		// The two waits bracket the banner: it is not shown by 1.9 seconds but is shown by 2.1, so
		// it comes about two seconds after start.
		Do ("wait 1.9");
		Assert.DoesNotContain ("banner shown", Printed ());
		Do ("wait 0.2");
		Assert.Contains ("[ads] banner shown", Printed ());
	}

	[Fact]
	public void CourseList_OpensEachCourseAfterTheOneBeforeWasWonWithItsStars ()
	{
		// Saved progress set before the list opens must show there: course 1 unlocked next to
		// course 0, and two stars on course 0 but none on course 1.
		GameData.UnlockLevel (1);
		GameData.SaveStar (0, 2);
		Do ("click UIManager.clickPlay");
		LevelSelect list = LevelSelect.Instance;
		Assert.True (ui.UISelectLevel.activeSelf && !ui.UIMain.activeSelf);
		Assert.Equal (new[] { true, true, false, false, false, false }, list.levels.Select (l => l.button.interactable));
		Assert.Equal (new[] { 2, 0 }, list.levels.Take (2).Select (l => l.stars.Count (s => s.activeSelf)));
		Do ("click UIManager.clickBackSelectLevel");
		Assert.True (ui.UIMain.activeSelf && !ui.UISelectLevel.activeSelf);
	}

	[Fact]
	public void RaceStart_LoadsTheKartsRunsTheTutorialAndCountsDown ()
	{
		GameData.SelectSkin (3);
		Do ("click UIManager.clickPlay");
		// Clears the menu's output so the loading checks below see only what clicking the course
		// printed.
		Printed ();
		Do ("click LevelSelect.clickLevel 0", "wait 0.5");
		string loading = Printed ();
		Assert.Contains ("[ads] banner hidden", loading);
		Assert.Contains ("Stage", loading);
		Assert.False (ui.UIMain.activeSelf || ui.UISelectLevel.activeSelf || ui.Kart.activeSelf);
		TrackController track = TrackController.Instance;
		Assert.Equal (6, track.karts.Length);
		// Every spawn point tagged KartPos must hold exactly one kart, within 0.01 units.
		foreach (GameObject pos in GameObject.FindGameObjectsWithTag ("KartPos")) {
			Assert.Single (track.karts, k => Vector3.Distance (k.kart.transform.position, pos.transform.position) < 0.01f);
		}
		KartController player = Player;
		Assert.Equal ("Juju", player.st.txtName);
		Assert.Equal (player.transform, Find<CameraMover> ().target);
		// Only the player's kart carries a PlayerArrow child; every other kart is driven by the AI
		// at VERY_EASY on this first course.
		Assert.All (track.karts, k => Assert.Equal (k.player, k.kart.GetComponentInChildren<PlayerArrow> () != null));
		Assert.All (track.karts.Where (k => !k.player), k => Assert.True (k.kart.IA && k.kart.iaLevel == IALevel.VERY_EASY));

		// Each of the three tutorial panels must exist before its tap, and once the last one is
		// dismissed no TutorialController remains.
		foreach (string panel in new[] { "Tutorial 1", "Tutorial 2", "Tutorial 3" }) {
			Assert.NotNull (Go (panel));
			Do ("wait 1", "tap");
		}
		Assert.Null (Find<TutorialController> ());
		// The first TextMesh found is taken as the countdown display.
		TextMesh countDown = Find<TextMesh> ();
		foreach (string count in new[] { "3", "2", "1", "GO!" }) {
			// Each count must appear within 2.1 seconds with the state still COUNTDOWN, even at
			// GO!, and RACE follows within 1.1 seconds.
			Until (() => countDown.text == count, 2.1f);
			Assert.Equal (GameState.COUNTDOWN, track.state);
		}
		Until (() => track.state == GameState.RACE, 1.1f);
		Assert.True (track.guiRace.activeSelf);
	}

	[Fact]
	public void Race_DrivesThreeLapsInOrderAndThePlayerDrivesItselfAfterIt ()
	{
		TrackController track = Race ();
		KartController player = Player;
		Vector3 start = player.transform.position;
		Do ("axis Vertical 1", "wait 2");
		// Two seconds at full throttle must carry the kart more than 5 units.
		Assert.True (Vector3.Distance (start, player.transform.position) > 5);
		float heading = player.transform.rotation.eulerAngles.y;
		Do ("axis Horizontal 1", "wait 0.5", "axis Horizontal 0", "axis Vertical 0");
		// Turn keeps the change signed across the wrap at 360; for example, from 350 to 45 it
		// gives ((45 - 350) % 360 + 540) % 360 - 180 = 55, which falls inside 50 to 70.
		Assert.InRange (Turn (heading, player.transform.rotation.eulerAngles.y), 50, 70);

		// The player steers no more: the kart is handed to the AI to reach the finish.
		player.TransformIntoIA ();
		Until (() => track.state == GameState.END, 120);
		Assert.False (track.guiRace.activeSelf);
		// Once the race ends, the player's kart must hold overallPosition -1, and the loop below
		// requires the karts along kartsPosition to be in non-decreasing overallPosition.
		Assert.Equal (-1, track.karts [player.carID].overallPosition);
		for (int i = 1; i < 6; i++) {
			Assert.True (track.karts [track.kartsPosition [i - 1]].overallPosition <= track.karts [track.kartsPosition [i]].overallPosition);
		}
		// The leading kart must have driven three laps.
		Assert.Equal (3, track.GetMyLap (track.kartsPosition [0]));
		Vector3 end = player.transform.position;
		Do ("wait 1");
		// After the end the player's kart keeps moving, more than 5 units in one second.
		Assert.True (Vector3.Distance (end, player.transform.position) > 5);
	}

	[Fact]
	public void Items_ABoxGivesAnItemAndComesBackAndTheMissileSpinsTheKartAhead ()
	{
		TrackController track = Race ();
		KartController player = Player;
		// The AI karts take no box while the player's missiles fly, so the pool hands the player the same missile.
		ItemBlock[] boxes = Object.FindObjectsOfType<ItemBlock> ();
		foreach (ItemBlock b in boxes) {
			b.got = true;
		}
		Do ("wait 3");
		// GetMyPlace counts from 1 and kartsPosition from 0, so place - 2 picks the kart one place
		// ahead; for example, third place gives kartsPosition[1].
		KartController ahead = track.karts [track.kartsPosition [track.GetMyPlace (player.carID) - 2]].kart;
		player.item = Item.MISSILE;
		Do ("key Space");
		// Exactly one missile is in flight right after firing, and it is kept so that later
		// firings can be checked against the same object.
		Foguete missile = Object.FindObjectsOfType<Foguete> ().Single (f => f.onUse);
		float fired = Time.time;
		// The item just fired goes first in lastItems.
		Assert.Equal (new[] { Item.MISSILE, Item.NONE, Item.NONE }, player.lastItems);
		// Each Spinning call itself runs 0.06 seconds, so the wait also moves the race on.
		Until (() => Spinning (ahead), 10);

		// Fired again before the first flight's ten seconds are out, the missile flies on past them.
		Until (() => Time.time > fired + 9.8f, 10);
		player.item = Item.MISSILE;
		// The 0.3 second wait carries time past the first firing's ten seconds, so onUse here can
		// only come from the second firing.
		Do ("key Space", "wait 0.3");
		Assert.True (missile.onUse);

		// Fired at a kart within reach it hits at once; fired again, it flies on past that firing's ten seconds.
		Until (() => !missile.onUse, 10);
		ahead = track.karts [track.kartsPosition [track.GetMyPlace (player.carID) - 2]].kart;
		// Puts the player 3 units straight behind the kart ahead, facing its way, so the missile
		// starts within reach.
		player.transform.position = ahead.transform.position - ahead.transform.forward * 3;
		player.transform.rotation = ahead.transform.rotation;
		player.item = Item.MISSILE;
		Do ("key Space");
		fired = Time.time;
		// Right after this firing the missile is no longer in use, because it has already hit.
		Assert.False (missile.onUse);
		Assert.True (Spinning (ahead));
		Until (() => Time.time > fired + 9.8f, 10);
		player.item = Item.MISSILE;
		Do ("key Space", "wait 0.3");
		Assert.True (missile.onUse);

		// Makes the boxes takeable again before driving through one.
		foreach (ItemBlock b in boxes) {
			b.got = false;
		}
		ItemBlock box = boxes [0];
		// Places the kart 3 units along x and 1 below the first box, facing -x, so that throttle
		// drives it straight into the box.
		player.transform.position = box.transform.position + new Vector3 (3, -1, 0);
		player.transform.rotation = Quaternion.LookRotation (Vector3.left);
		Do ("axis Vertical 1");
		Until (() => player.item != Item.NONE, 2);
		Do ("axis Vertical 0", "wait 1");
		// A taken box shrinks below 0.1 and stays small 5 seconds later, then is back to scale 1,
		// to two decimals, by 5.7 seconds.
		Assert.True (box.transform.localScale.x < 0.1f);
		Do ("wait 4");
		Assert.True (box.transform.localScale.x < 0.1f);
		Do ("wait 0.7");
		Assert.Equal (1, box.transform.localScale.x, 2);
	}

	[Fact]
	public void Results_ListTheRacersByPlaceAndPayThePlayer ()
	{
		TrackController track = Race ();
		Player.TransformIntoIA ();
		Printed ();
		Until (() => ui.UIEndLevel.activeSelf, 120);
		EndGameManager end = Find<EndGameManager> ();
		// The place counts from 1, which is why the row index and the gold table below use place -
		// 1.
		int place = track.GetPlayerPlace ();
		for (int i = 0; i < 6; i++) {
			KartController k = track.karts [track.kartsPosition [i]].kart;
			// The player's row reads "Player", while every other row shows that kart's skin name.
			Assert.Equal (i == place - 1 ? "Player" : k.st.txtName, end.posEnd [i].txtPlayer.text);
			Assert.Equal (end.sptPlayer [k.st.idTexture], end.posEnd [i].imgPlayer.sprite);
			// The third burst icon shows the sprite of the kart's lastItems[2].
			Assert.Equal (end.sptPowerUP [(int)k.lastItems [2]], end.posEnd [i].burst3.sprite);
		}
		// The payout by place is 20, 10, 5, 2, 2 and 1, so third place pays 5; coins start at zero
		// here, so the saved total equals the payout.
		int gold = new[] { 20, 10, 5, 2, 2, 1 } [place - 1];
		Assert.Equal ("+" + gold + " GOLD!", end.gold.text);
		Assert.Equal (gold, GameData.LoadCoins ());
		// Stars are 4 - place for the first three places: 3 for first, 2 for second, 1 for third,
		// otherwise 0.
		Assert.Equal (place <= 3 ? 4 - place : 0, GameData.LoadStar (0));
		// Only a win unlocks course 1 and shows "new course"; every other place shows the prompt
		// to finish first.
		Assert.Equal (place == 1, GameData.LoadLevelUnlock (1));
		Assert.Equal (place == 1, end.newCourse.activeSelf);
		Assert.Equal (place != 1, end.getFirst.activeSelf);
		Assert.Equal (place <= 3, PlayGamesPlatform.Instance.achievements.ContainsKey (GPGSIds.achievement_im_just_starting));
		Assert.Contains ("Endstage intro", Printed ());
	}

	[Fact]
	public void PauseRestartNextAndHome ()
	{
		// Course 4 is unlocked first so that clicking it in the list opens it.
		GameData.UnlockLevel (4);
		TrackController track = Race (4);
		Transform kart = track.karts [1].kart.transform;
		Do ("click UIManager.clickPause");
		Vector3 at = kart.position;
		Do ("wait 1");
		Assert.True (ui.UIPause.activeSelf && !ui.UIGame.activeSelf);
		// While paused for a second, the watched kart must not move at all.
		Assert.Equal (at, kart.position);
		Do ("click UIManager.clickPause", "wait 0.5");
		Assert.True (!ui.UIPause.activeSelf && ui.UIGame.activeSelf);
		Assert.NotEqual (at, kart.position);

		Printed ();
		Do ("click UIManager.clickRestart", "wait 0.5");
		Assert.Contains ("[ads] interstitial shown", Printed ());
		// Restart must destroy the old track, so the old reference now tests false, and then load
		// a new one for the same course.
		Assert.False (track);
		Assert.Equal (4, TrackController.Instance.iLevel);
		Finish (TrackController.Instance, 1);
		// Finish forces a win here, so the results show Next.
		Assert.True (Find<EndGameManager> ().btnNext.activeSelf);
		Do ("click UIManager.clickNextLevel", "wait 0.5");
		Assert.Equal (5, TrackController.Instance.iLevel);
		// Going to the next course must leave exactly one TrackController behind.
		Assert.Single (Object.FindObjectsOfType<TrackController> ());

		// No course follows the last: its results show no Next, and restart and home work from there.
		Finish (TrackController.Instance, 1);
		Printed ();
		// The "show" command prints the current screen, so its text can be searched.
		Do ("show");
		string results = Printed ();
		Assert.Contains ("New course!", results);
		Assert.DoesNotContain ("Next", results);
		Do ("click UIManager.clickRestart", "wait 0.5");
		// Restarting from the last course stays on course 5 and hides the results.
		Assert.Equal (5, TrackController.Instance.iLevel);
		Assert.False (ui.UIEndLevel.activeSelf);
		Finish (TrackController.Instance, 1);

		Printed ();
		Do ("click UIManager.clickHome", "wait 0.1");
		string home = Printed ();
		Assert.Contains ("[ads] interstitial shown", home);
		Assert.Contains ("Intro intro", home);
		Assert.False (TrackController.Instance);
		// Going home must remove the track and show the main panel together with the display kart.
		Assert.True (ui.UIMain.activeSelf && ui.Kart.activeSelf && !ui.UIGame.activeSelf);
	}

	[Fact]
	public void ShopSkins_BrowseBuyAndEquip ()
	{
		// The wait lets the banner appear at about two seconds, so the shop opening can be checked
		// to hide it.
		Do ("wait 2.1", "click UIManager.clickShop");
		string open = Printed ();
		Assert.Contains ("Store intro", open);
		Assert.Contains ("[ads] banner hidden", open);
		ShopManager shop = ShopManager.instance;
		ShopManager.Abas tab = shop.abasLoja [0];
		Assert.True (tab.Aba.activeSelf && !shop.abasLoja [1].Aba.activeSelf);
		Assert.Equal ("Bolt", tab.txtName.text);

		// With no coins, buying skin 1 leaves it locked, so its saved unlock stays "" and the
		// button still reads Buy.
		Do ("click ShopManager.SelectButtonSkin 1", "click ShopManager.clickBuySkin");
		Assert.Equal ("Nina", tab.txtName.text);
		Assert.Equal ("Nina", shop.sSt.txtName);
		Assert.Equal (shop.corSelected, shop.skinsPlayer [1].background.color);
		Assert.Equal ("Buy", tab.txtButtonBuy.text);
		Assert.Equal ("", GameData.LoadSkinUnlock (1));

		// Two rewarded videos pay exactly the price of skin 1, so the coins fall to 0 after the
		// purchase.
		Do ("click UIManager.clickRewardVideo", "click UIManager.clickRewardVideo", "click ShopManager.clickBuySkin");
		Assert.Equal (0, GameData.LoadCoins ());
		Assert.Equal ("0", shop.txtTotalCoins.text);
		Assert.True (shop.skinsPlayer [1].isUnLock);
		Assert.Equal ("Equip", tab.txtButtonBuy.text);
		// A second press on the same button, now reading Equip, saves skin 1 as selected and hides
		// the button.
		Do ("click ShopManager.clickBuySkin");
		Assert.Equal (1, GameData.LoadSkinSelect ());
		Assert.False (tab.btnBuy.activeSelf);
		Assert.True (shop.skinsPlayer [1].imgEquiped.activeSelf && !shop.skinsPlayer [0].imgEquiped.activeSelf);

		Printed ();
		Do ("click UIManager.clickBackShop");
		string back = Printed ();
		Assert.Contains ("Intro intro", back);
		Assert.Contains ("[ads] banner shown", back);
		Assert.True (ui.UIMain.activeSelf && !ui.UIShop.activeSelf);
	}

	[Fact]
	public void ShopKarts_BrowseSwitchesTheDisplayKartBody ()
	{
		// With 250 coins, the first click buys kart 1 and the second equips it; 50 left means the
		// kart costs 200.
		GameData.AddCoins (250);
		Do ("click UIManager.clickShop", "click ShopManager.clickChangeAba 1");
		ShopManager shop = ShopManager.instance;
		Assert.Equal ("Classic", shop.abasLoja [1].txtName.text);
		Do ("click ShopManager.SelectButtonKart 1");
		// Browsing to kart 1 shows only the second body on the display kart.
		Assert.Equal (new[] { false, true, false }, shop.uSt.karts.Select (k => k.activeSelf));
		Assert.Equal ("Speedster", shop.abasLoja [1].txtName.text);
		Do ("click ShopManager.clickBuyKart", "click ShopManager.clickBuyKart");
		Assert.Equal (50, GameData.LoadCoins ());
		Assert.Equal (1, GameData.LoadKart ());
		Assert.True (shop.kartsPlayer [1].imgEquiped.activeSelf && !shop.kartsPlayer [1].oPrice.activeSelf);
	}

	[Fact]
	public void ShopUpgrades_FiveLevelsAtBasePriceTimesTheNext ()
	{
		// Levels 1 to 5 cost 50 × level, so 50 + 100 + 150 + 200 + 250 = 750, and 800 coins leave
		// the 50 checked below.
		GameData.AddCoins (800);
		Do ("click UIManager.clickShop", "click ShopManager.clickChangeAba 2", "click ShopManager.SelectButtonUpgrade 2");
		ShopManager shop = ShopManager.instance;
		Printed ();
		Do ("show");
		// Before any purchase the upgrade shows no "Equipped" text.
		Assert.DoesNotContain ("Equipped", Printed ());
		ShopManager.UpgradesData tire = shop.upgrades [2];
		for (int level = 1; level <= 5; level++) {
			Assert.Equal ((50 * level).ToString (), tire.txtPrice.text);
			Assert.True (shop.abasLoja [2].btnBuy.activeSelf);
			Do ("click ShopManager.clickBuyUpgrade");
			Assert.Equal (level, GameData.LoadTireUpgrade ());
			Assert.Equal (level, tire.lvls.Count (l => l.sprite == shop._sUpgradeON));
		}
		// At level 5 the tire set pneus6 is shown and pneus5 is hidden; the buy button and the
		// price are hidden as well.
		Assert.True (shop.uSt.pneus6.All (t => t.activeSelf) && shop.uSt.pneus5.All (t => !t.activeSelf));
		Assert.Equal (50, GameData.LoadCoins ());
		Assert.False (shop.abasLoja [2].btnBuy.activeSelf);
		Assert.False (tire.oPrice.activeSelf);
	}

	[Fact]
	public void UpgradesInTheRace_RaiseThePlayersKartAndKeepOnlyTheChosenParts ()
	{
		GameData.AddMotorUpgrade ();
		GameData.AddMotorUpgrade ();
		GameData.AddGearUpgrade ();
		GameData.AddTireUpgrade ();
		GameData.SelectKart (2);
		TrackController track = Race (4);
		KartController player = Player;
		// Two motor levels give 6 + 2 × 0.5 = 7 acceleration, and the single gear and tire levels
		// each add 1.5, to a speed of 15 and a grip of 3.
		Assert.Equal (6f + 2 * 0.5f, player.aceleration);
		Assert.Equal (15f + 1.5f, player.speed);
		Assert.Equal (3f + 1.5f, player.gripness);
		// Only the chosen kart body, index 2, is kept; the other bodies and the pneus1 tires are
		// gone.
		Assert.Equal (new[] { false, false, true }, player.upgrades.karts.Select (k => k != null));
		Assert.True (player.upgrades.pneus2.All (t => t != null) && player.upgrades.pneus1.All (t => t == null));
		foreach (KartInfo ai in track.karts.Where (k => !k.player)) {
			// AI karts on course 4 have a speed of 18, 19.5 or 21, that is 15 plus 2, 3 or 4 steps
			// of 1.5, and each keeps a single body.
			Assert.Contains (ai.kart.speed, new[] { 15f + 2 * 1.5f, 15f + 3 * 1.5f, 15f + 4 * 1.5f });
			Assert.Single (ai.kart.upgrades.karts, k => k != null);
		}
	}

	[Fact]
	public void Ads_TheRewardedVideoPaysCornAmountCoins ()
	{
		Do ("click UIManager.clickRewardVideo");
		Assert.Contains ("[ads] rewarded video shown", Printed ());
		// One video pays cornAmount, and because coins start at zero that is the whole total.
		Assert.Equal (Find<ADControll> ().cornAmount, GameData.LoadCoins ());
	}

	[Fact]
	public void PlayGames_ScreensShowTheCoinTotalAndTheAchievements ()
	{
		Do ("click UIManager.clickRewardVideo", "click UIManager.clickRewardVideo");
		GameData.UnlockAchiev (11);
		Printed ();
		Do ("click UIManager.clickRanking", "click UIManager.clickAchiev");
		string screens = Printed ();
		// Two videos must print a leaderboard total of 100, and achievement 11 must print as 100%.
		Assert.Contains (GPGSIds.leaderboard_millionaires + " 100", screens);
		Assert.Contains (GPGSIds.achievement_run_like_the_wind + " 100%", screens);
	}

	[Fact]
	public void MusicAndSounds ()
	{
		AudioController audio = Find<AudioController> ();
		Printed ();
		Do ("click AudioController.PlayNextInGameMusic", "click AudioController.StopMusic", "click AudioController.PlaySound 3");
		string played = Printed ();
		// The stage music's intro must be printed ahead of its loop.
		Assert.True (played.IndexOf ("Stage1 intro") < played.IndexOf ("Stage1 loop"));
		Assert.Contains ("stops", played);
		Assert.Contains ("VITORIA 3", played);
		audio.PlaySound (SOUNDS.MENU_CONFIRM);
		// The sound is printed followed by 0 or 1.
		Assert.Matches ("MENU_CONFIRM [01]", Printed ());
		audio.PlaySound (SOUNDS.ESTRELA, 0.5f);
		// The 0.5 second delay must hold: the sound is not printed by 0.4 seconds but is printed
		// by 0.6.
		Do ("wait 0.4");
		Assert.DoesNotContain ("ESTRELA", Printed ());
		Do ("wait 0.2");
		Assert.Contains ("ESTRELA 4", Printed ());
	}

	[Fact]
	public void HudAndEffects ()
	{
		Transform icon = Find<RelativeScreenPos> ().transform;
		Camera hud = GameObject.FindWithTag ("CameraHUD").GetComponent<Camera> ();
		// The icon sits where the HUD camera maps 90% across and up a 1920 × 1080 screen at depth
		// 10, and it must follow that point after the camera moves.
		Assert.Equal (hud.ScreenToWorldPoint (new Vector3 (1920 * 0.9f, 1080 * 0.9f, 10)), icon.position);
		hud.transform.position += Vector3.right * 5;
		Do ("wait 0.1");
		Assert.Equal (hud.ScreenToWorldPoint (new Vector3 (1920 * 0.9f, 1080 * 0.9f, 10)), icon.position);

		float turned = ui.Kart.transform.rotation.eulerAngles.y;
		Do ("wait 1");
		// The display kart turns 30 degrees a second, checked to whole degrees.
		Assert.Equal (30, Turn (turned, ui.Kart.transform.rotation.eulerAngles.y), 0);

		ui.UIEndLevel.SetActive (true);
		Renderer blink = Find<ShineRenderer> ().GetComponent<Renderer> ();
		Do ("wait 0.1");
		bool shown = blink.enabled;
		Do ("wait 0.2");
		// With the results panel on, the shine renderer must flip its enabled flag within 0.2
		// seconds.
		Assert.NotEqual (shown, blink.enabled);
		ui.UIEndLevel.SetActive (false);

		TrackController track = Race ();
		KartController player = Player;
		Transform shadow = player.GetComponentInChildren<CopyFollow> ().transform;
		Do ("axis Vertical 1", "axis Horizontal 1", "wait 1");
		// The shadow must stay offset from the kart by 0.5 on x and -0.5 on z while it drives and
		// turns.
		Assert.Equal (0.5f, shadow.position.x - player.transform.position.x, 3);
		Assert.Equal (-0.5f, shadow.position.z - player.transform.position.z, 3);
		CameraMover cam = Find<CameraMover> ();
		Vector3 lead = cam.transform.position - player.transform.position - cam.offset;
		// The part of the camera's position beyond its offset must point along the kart's
		// velocity, so the camera leads the kart.
		Assert.True (Vector3.Dot (lead, player.GetComponent<Rigidbody> ().velocity) > 0);
	}
}

/// <summary>
/// The second part's job, from its own start.
/// </summary>
public class CarTests : GameTest
{
	public CarTests () : base ("car")
	{
	}

	[Fact]
	public void Car_DrivesTurnsBrakesAndKeepsItsHeight ()
	{
		CarPhysics car = Find<CarPhysics> ();
		Do ("wait 1");
		// After a second the car rests at a height of 0.5.
		Assert.Equal (0.5f, car.transform.position.y, 2);
		Do ("axis Vertical 1", "wait 0.5");
		Assert.True (car.transform.position.z > 1);
		WheelController wheel = car.wheels [0];
		float spin = wheel.t.localRotation.eulerAngles.x;
		Do ("wait 0.1");
		// A wheel's pitch must change while the car drives, while its local height stays at 0.1.
		Assert.NotEqual (spin, wheel.t.localRotation.eulerAngles.x);
		Assert.Equal (0.1f, wheel.t.localPosition.y, 1);

		Do ("axis Horizontal 1", "wait 0.5", "axis Horizontal 0");
		Assert.InRange (car.transform.rotation.eulerAngles.y, 30, 60);
		float z = car.transform.position.z;
		Do ("wait 0.1");
		float coasting = car.transform.position.z - z;
		Do ("key Space 0.5");
		z = car.transform.position.z;
		Do ("wait 0.1");
		// Half a second of braking must cut the next 0.1 second's travel below 80% of the distance
		// it covered while coasting.
		Assert.True (car.transform.position.z - z < coasting * 0.8f);

		Do ("wait 10");
		// After ten more seconds the car must have left the ground and dropped below 0.
		Assert.False (car.onGround);
		Assert.True (car.transform.position.y < 0);
	}
}
