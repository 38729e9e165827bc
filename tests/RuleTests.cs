/*
 * Tests the race and menu rules against a live game set up by GameTest helpers. Race, Finish, Do,
 * Until, Spinning and Player drive scenes, input and waits, and each test reads back game state.
 * Race results, coins, stars and unlocks are read through GameData after each Finish, so earlier
 * finishes in a test carry into later asserts.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: the race order, laps and missile targets, the results' rewards,
/// the shop's marks, and what each item does to the karts.
/// </summary>
public class RuleTests : GameTest
{
	[Fact]
	public void Order_TiesGoToTheNearerKartLapsAreThirdsAndTheLeaderTargetsTheLast ()
	{
		TrackController track = Race ();
		// Karts get distances 3,2,1,6,0,5, and kart 4 alone gets overallPosition 9. It leads on
		// the lower value, then the tied karts sort by ascending position: 2(1), 1(2), 0(3), 5(5),
		// 3(6).
		float[] distances = { 3, 2, 1, 6, 0, 5 };
		for (int i = 0; i < 6; i++) {
			track.karts [i].overallPosition = i == 4 ? 9 : 10;
			track.karts [i].position = distances [i];
		}
		track.SortPlayers ();
		Assert.Equal (new[] { 4, 2, 1, 0, 5, 3 }, track.kartsPosition);
		// The leader, kart 4, is expected to target the last kart, 3, while kart 2 in second
		// targets kart 4 ahead of it.
		Assert.Equal (track.karts [3].kart.transform, track.ReturnNextTarget (4));
		Assert.Equal (track.karts [4].kart.transform, track.ReturnNextTarget (2));

		// The remaining counts split into thirds: 30 and 20 give lap 1, 19 and 10 give lap 2, and
		// 9 and below give lap 3.
		int[] left = { 30, 20, 19, 10, 9, -1 };
		int[] laps = { 1, 1, 2, 2, 3, 3 };
		for (int i = 0; i < left.Length; i++) {
			track.karts [0].overallPosition = left [i];
			Assert.Equal (laps [i], track.GetMyLap (0));
		}
	}

	[Fact]
	public void Results_GoldByPlaceAndCourseBestStarsThePlayersPortraitAndNothingFromCourseSix ()
	{
		GameData.SelectSkin (3);
		TrackController track = Race (2);
		EndGameManager end = UIManager.instance.UIEndLevel.GetComponent<EndGameManager> ();
		// Gold by place is 30 for first, 20 for second, 15 for third, 12 for fourth and fifth, and
		// 11 for sixth. Stars keep the best result: third gives 1, then second raises it to 2,
		// then first to 3, and later worse places leave it at 3.
		int[] places = { 3, 2, 1, 3, 4, 5, 6 };
		int[] gold = { 15, 20, 30, 15, 12, 12, 11 };
		int[] stars = { 1, 2, 3, 3, 3, 3, 3 };
		int coins = 0;
		for (int i = 0; i < places.Length; i++) {
			Finish (track, places [i]);
			coins += gold [i];
			Assert.Equal ("+" + gold [i] + " GOLD!", end.gold.text);
			Assert.Equal (coins, GameData.LoadCoins ());
			Assert.Equal (stars [i], GameData.LoadStar (2));
			Assert.Equal ("portrait Juju", end.posEnd [places [i] - 1].imgPlayer.sprite.name);
			// Course 3 unlocks only from the first win, at i = 2, and stays unlocked afterwards.
			Assert.Equal (i >= 2, GameData.LoadLevelUnlock (3));
		}

		LevelSelect.Instance.lvlSelect = 5;
		Finish (track, 1);
		Assert.True (PlayGamesPlatform.Instance.achievements.ContainsKey (GPGSIds.achievement_run_like_the_wind));
		Assert.True (PlayGamesPlatform.Instance.achievements.ContainsKey (GPGSIds.achievement_gone_in_many_seconds));
		coins = GameData.LoadCoins ();
		// Winning on course 6 adds no coins and does not unlock course 7.
		LevelSelect.Instance.lvlSelect = 6;
		Finish (track, 1);
		Assert.Equal (coins, GameData.LoadCoins ());
		Assert.False (GameData.LoadLevelUnlock (7));
	}

	[Fact]
	public void Shop_TheEquippedMarkStaysOnTheEquippedKartAndSkin ()
	{
		GameData.AddKart (2);
		GameData.SelectKart (2);
		// Buying kart 1 while kart 2 is selected leaves kart 1's unlock record empty and keeps the
		// mark on kart 2.
		Do ("click UIManager.clickShop", "click ShopManager.clickChangeAba 1", "click ShopManager.SelectButtonKart 1", "click ShopManager.clickBuyKart");
		ShopManager shop = ShopManager.instance;
		Assert.Equal (new[] { false, false, true }, shop.kartsPlayer.Select (k => k.imgEquiped.activeSelf));
		Assert.Equal ("", GameData.LoadKartUnlock (1));
		Do ("click ShopManager.clickChangeAba 0", "click ShopManager.SelectButtonSkin 2", "click ShopManager.clickBuySkin");
		// No skin is selected in this test, so the mark stays on skin 0 after buying skin 2.
		Assert.Equal (new[] { true, false, false, false, false, false }, shop.skinsPlayer.Select (s => s.imgEquiped.activeSelf));
	}

	[Fact]
	public void Items_OilAndTheBombSpinTheKartsNearThem ()
	{
		TrackController track = Race ();
		KartController player = Player;
		KartController behind = track.karts [2].kart;
		player.item = Item.OIL;
		Do ("key Space");
		OilSplat oil = Object.FindObjectsOfType<OilSplat> ().Single (o => o.onUse);
		Until (() => Spinning (behind), 2);
		Assert.True (oil.onUse);

		Do ("wait 2");
		player.item = Item.BOMB;
		Do ("key Space");
		Dinamite bomb = Object.FindObjectsOfType<Dinamite> ().Single (d => d.onUse);
		// A crate beside the bomb is pushed and the karts still spin.
		GameObject crate = new GameObject ("Crate");
		crate.AddComponent<BoxCollider> ();
		Rigidbody pushed = crate.AddComponent<Rigidbody> ();
		// The crate sits one unit to the right of the bomb, so the push is expected as positive x
		// velocity.
		crate.transform.position = bomb.transform.position + Vector3.right;
		Renderer blink = bomb.GetComponent<Renderer> ();
		string blinks = "";
		// Samples 22 frames 0.02 s apart, long enough to see both blink materials alternate before
		// the blast.
		for (int i = 0; i < 22; i++) {
			blinks += blink.material.name + " ";
			Do ("wait 0.02");
		}
		Assert.Contains ("Shine Bomb", blinks);
		Assert.Contains ("Bomb 0 Shine", blinks);
		Assert.True (bomb.onUse);
		Do ("wait 0.1");
		Assert.False (bomb.onUse);
		Assert.True (pushed.velocity.x > 0);
		Assert.True (Spinning (player));
		// lastItems holds the newest item first.
		Assert.Equal (new[] { Item.BOMB, Item.OIL, Item.NONE }, player.lastItems);
	}

	[Fact]
	public void Items_TurboAndTheStarSpeedUpAndTheStarGuardsFromHits ()
	{
		Race ();
		KartController player = Player;
		TurboAnimation turbo = player.GetComponentInChildren<TurboAnimation> ();
		player.item = Item.TURBO;
		Do ("axis Vertical 1", "key Space", "wait 0.8");
		// After 0.8 s the speed is more than 2 above the base, and 0.3 s later the flames are off.
		Assert.True (player.moveMag > player.speed + 2);
		Assert.True (turbo.flames.All (f => f.activeSelf));
		Do ("wait 0.3");
		Assert.True (turbo.flames.All (f => !f.activeSelf));

		Do ("wait 3");
		float top = player.moveMag;
		player.item = Item.STAR;
		Do ("key Space");
		StarShiner shiner = player.GetComponent<StarShiner> ();
		string shines = shiner.renders [0].material.name;
		Do ("wait 0.02");
		// Within 0.02 s the material moves from Shine to the normal overlay, so both names are
		// seen.
		Assert.Equal ("Shine Driver Overlay", shines + " " + shiner.renders [0].material.name);
		player.MissileHit ();
		Assert.False (Spinning (player));
		Do ("wait 3");
		// Three seconds into the star the speed passes the earlier top by more than 1. After 5 s
		// the star has ended, and a missile hit spins the kart again.
		Assert.True (player.moveMag > top + 1);
		Do ("wait 2");
		Assert.Equal ("Driver Overlay", shiner.renders [0].material.name);
		player.MissileHit ();
		Assert.True (Spinning (player));
	}
}
