// The engine's part of the start: builds in code the objects the game's scripts look up, with the
// values an inspector would give them (there are no scene files). Art is blank placeholders:
// textures, sprites, clips and materials with a name and nothing else.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Layer given to every Ground object; the oil pools test against the mask 1 &lt;&lt; 8 = 256
	/// built from it.
	/// </summary>
	const int GroundLayer = 8;
	/// <summary>
	/// Count of courses; it also sizes the level list and scales each course's difficulty.
	/// </summary>
	const int Courses = 6;
	const float TrackRadius = 30f;
	/// <summary>
	/// Ten points spread the ring 36 degrees apart on a radius of 30.
	/// </summary>
	const int TrackPoints = 10;
	/// <summary>
	/// A skin's index in this list is its index for its texture, its shop entry and its results
	/// portrait.
	/// </summary>
	static readonly string[] SkinNames = { "Bolt", "Nina", "Rex", "Juju", "Tito", "Lola" };
	static readonly string[] Upgrades = { "Motor", "Gear", "Tire" };

	/// <summary>
	/// Built by Menu and read by KartModel and EndLevel, so the menu must be built before any kart
	/// or results screen; Car neither sets nor reads it.
	/// </summary>
	static Texture[] skins;
	/// <summary>
	/// One material shared by every bomb and every kart's star shiner.
	/// </summary>
	static Material shine;

	#region Helpers

	/// <summary>
	/// SetParent with false keeps the local transform, so x, y and z end up relative to the parent;
	/// with no parent they are world coordinates.
	/// </summary>
	static GameObject Make (string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject (name);
		if (parent != null) {
			go.transform.SetParent (parent.transform, false);
		}
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	static T Add<T> (string name, GameObject parent) where T : Component
	{
		return Make (name, parent).AddComponent<T> ();
	}

	static Text Label (string name, GameObject parent, string text)
	{
		Text t = Add<Text> (name, parent);
		t.text = text;
		return t;
	}

	static Button Btn (string name, GameObject parent)
	{
		Button b = Add<Button> (name, parent);
		// The child Text carries the button's own name, so Btn ("Play", main) makes a Play button
		// labelled Play.
		Label ("Label", b.gameObject, name);
		return b;
	}

	static Image Img (string name, GameObject parent, string sprite = null)
	{
		Image i = Add<Image> (name, parent);
		// The sprite has only a name; with none, ShowUI prints the image without the <name> part.
		i.sprite = sprite == null ? null : new Sprite { name = sprite };
		return i;
	}

	static Renderer Rend (string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		Renderer r = Make (name, parent, x, y, z).AddComponent<Renderer> ();
		// Each renderer gets its own new material named like its object.
		r.material = new Material { name = name };
		return r;
	}

	static AudioClip Clip (string name, float length = 1f)
	{
		return new AudioClip { name = name, length = length };
	}

	/// <summary>
	/// Pairs of time and value.
	/// </summary>
	static AnimationCurve Curve (params float[] tv)
	{
		// An odd count drops the last value; Curve (0, 0, 0.5f, 1, 1, 0) gives the keys (0, 0),
		// (0.5, 1) and (1, 0).
		Keyframe[] keys = new Keyframe[tv.Length / 2];
		for (int i = 0; i < keys.Length; i++) {
			keys [i] = new Keyframe (tv [i * 2], tv [i * 2 + 1]);
		}
		return new AnimationCurve (keys);
	}

	static BoxCollider Box (GameObject go, Vector3 center, Vector3 size, bool trigger)
	{
		BoxCollider b = go.AddComponent<BoxCollider> ();
		b.center = center;
		b.size = size;
		b.isTrigger = trigger;
		return b;
	}

	static void Ground (GameObject parent, float size)
	{
		GameObject g = Make ("Ground", parent);
		g.layer = GroundLayer;
		// The box is 1 deep and centred half a unit down, so its top face lies at y = 0 across a
		// size by size square.
		Box (g, new Vector3 (0, -0.5f, 0), new Vector3 (size, 1, size), false);
	}

	/// <summary>
	/// Upgrades and UpgradeSetter name their six tire sets pneus1 to pneus6.
	/// </summary>
	static void SetTires (object target, GameObject[][] tires)
	{
		for (int l = 0; l < tires.Length; l++) {
			// The lookup by name needs public fields pneus1 to pneus6 on the target's type; it is
			// called with an Upgrades and with an UpgradeSetter.
			target.GetType ().GetField ("pneus" + (l + 1)).SetValue (target, tires [l]);
		}
	}

	/// <summary>
	/// The kart's models: three bodies, six tire sets of four, the driver's two models and helmet.
	/// </summary>
	static SkinSetter KartModel (GameObject root, out GameObject[] bodies, out GameObject[][] tires)
	{
		bodies = new GameObject[3];
		for (int i = 0; i < bodies.Length; i++) {
			bodies [i] = Rend ("Body " + i, root).gameObject;
		}
		tires = new GameObject[6][];
		for (int l = 0; l < tires.Length; l++) {
			tires [l] = new GameObject[4];
			for (int w = 0; w < 4; w++) {
				// Even w goes to x -0.7 and odd to 0.7, w below 2 to z 0.8 and the rest to -0.8:
				// tire 3.2 (w = 1) sits at (0.7, 0.3, 0.8).
				tires [l] [w] = Rend ("Tire " + (l + 1) + "." + (w + 1), root, w % 2 == 0 ? -0.7f : 0.7f, 0.3f, w < 2 ? 0.8f : -0.8f).gameObject;
			}
		}
		SkinSetter st = root.AddComponent<SkinSetter> ();
		st.modelOverlay = Rend ("Driver Overlay", root, 0, 1).gameObject;
		st.modelNormal = Rend ("Driver Normal", root, 0, 1).gameObject;
		// The helmet is the only renderer in car; KartPrefab hands it to the star shiner as car
		// [0].
		st.car = new Renderer[] { Rend ("Helmet", root, 0, 1.5f) };
		// Reads the skins Menu builds first, so KartModel must run after that loop.
		st.randomTexture = skins;
		return st;
	}

	#endregion

	/// <summary>
	/// The menu, with everything the game keeps for the whole run; the courses and the kart are
	/// prefabs that LevelSelect and TrackController instantiate.
	/// </summary>
	public static void Menu ()
	{
		skins = new Texture[SkinNames.Length];
		for (int i = 0; i < skins.Length; i++) {
			skins [i] = new Texture { name = "skin" + SkinNames [i], height = i % 2 == 0 ? 32 : 64 };
		}
		shine = new Material { name = "Shine" };

		// The main camera starts at the same (0, 5, -9) offset its CameraMover is given.
		GameObject cam = Make ("Main Camera", null, 0, 5, -9);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		cam.AddComponent<CameraMover> ().offset = new Vector3 (0, 5, -9);
		GameObject hud = Make ("HUD Camera", null, 0, 100, 0);
		hud.tag = "CameraHUD";
		hud.AddComponent<Camera> ();
		RelativeScreenPos coinIcon = Add<RelativeScreenPos> ("HUD Coin Icon", null);
		coinIcon.align = Alinhamento.SuperiorDireito;
		coinIcon.x = -0.1f;
		coinIcon.y = -0.1f;
		coinIcon.distance = 10;

		AudioController audio = Add<AudioController> ("AudioController", null);
		string[] musics = { "Intro", "Stage1", "Stage2", "Stage3", "Store", "Endstage" };
		audio.musics = new GameMusic[musics.Length];
		for (int i = 0; i < musics.Length; i++) {
			// Each music gets a 2-second intro clip and a 30-second loop clip named after it.
			audio.musics [i] = new GameMusic { musicName = musics [i], introFile = Clip (musics [i] + " intro", 2), musicFile = Clip (musics [i] + " loop", 30) };
		}
		// MENU_CONFIRM is listed twice; the index in each clip name tells the two apart, as
		// "MENU_CONFIRM 0" and "MENU_CONFIRM 1".
		SOUNDS[] sounds = { SOUNDS.MENU_CONFIRM, SOUNDS.MENU_CONFIRM, SOUNDS.MENU_TROCA, SOUNDS.VITORIA, SOUNDS.ESTRELA };
		audio.sons = new GameSoundItem[sounds.Length];
		for (int i = 0; i < sounds.Length; i++) {
			audio.sons [i] = new GameSoundItem { soundID = sounds [i], soundClip = Clip (sounds [i] + " " + i) };
		}

		ADControll ads = Add<ADControll> ("ADControll", null);
		ads.appKey = "local-app-key";
		ads.cornAmount = 50;

		// The pool is built once with the menu, not with each course.
		Pool ();

		// This display kart is the one the shop dresses: its SkinSetter and UpgradeSetter are
		// handed to Shop below.
		GameObject kart = Make ("Kart", null, 0, 0, 5);
		GameObject[] bodies;
		GameObject[][] tires;
		SkinSetter sSt = KartModel (kart, out bodies, out tires);
		sSt.isPlayer = true;
		UpgradeSetter uSt = kart.AddComponent<UpgradeSetter> ();
		uSt.karts = bodies;
		SetTires (uSt, tires);
		kart.AddComponent<RotateObject> ().giro = new Vector3 (0, 30, 0);

		GameObject ui = Make ("UI", null);
		GameObject main = Make ("UIMain", ui);
		Label ("Title", main, "Kart Racing");
		foreach (string b in new[] { "Play", "Shop", "Ranking", "Achievements", "Free Coins" }) {
			Btn (b, main);
		}
		GameObject shop = Shop (ui, sSt, uSt);
		GameObject select = Make ("UISelectLevel", ui);
		LevelSelect levels = select.AddComponent<LevelSelect> ();
		levels.levels = new LevelSelect.Level[Courses];
		for (int i = 0; i < Courses; i++) {
			Button b = Btn ("Course " + i, select);
			// Course builds the course and its own kart prefab, so the menu holds six course
			// prefabs and six kart prefabs; LevelSelect instantiates the chosen one.
			levels.levels [i] = new LevelSelect.Level { prefab = Course (i), button = b, stars = new GameObject[3] };
			for (int s = 0; s < 3; s++) {
				// Three stars per course are always made, as children of its button; LoadLeveis
				// turns on as many as GameData saved.
				levels.levels [i].stars [s] = Img ("Star " + (s + 1), b.gameObject, "star").gameObject;
			}
		}
		Btn ("Back", select);
		GameObject end = EndLevel (ui);
		GameObject pause = Make ("UIPause", ui);
		Label ("Title", pause, "Paused");
		foreach (string b in new[] { "Resume", "Restart", "Home" }) {
			Btn (b, pause);
		}
		GameObject game = Make ("UIGame", ui);
		Btn ("Pause", game);

		// Added last, so that the shop has started before UIManager hides its panel.
		UIManager manager = ui.AddComponent<UIManager> ();
		manager.UIMain = main;
		manager.UIShop = shop;
		manager.UISelectLevel = select;
		manager.UIEndLevel = end;
		manager.UIPause = pause;
		manager.UIGame = game;
		manager.Kart = kart;
	}

	static void Pool ()
	{
		// Parked at y = -50, below every Ground built here, whose tops are at 0.
		GameObject pool = Make ("ObjectPool", null, 0, -50, 0);
		pool.AddComponent<ObjectPool> ();
		// Three of each: explosion, missile, oil and bomb.
		for (int i = 0; i < 3; i++) {
			Add<Explosion> ("Explosion " + i, pool).scaleAnim = Curve (0, 0, 0.5f, 1, 1, 0);
			Add<Foguete> ("Missile " + i, pool).sounds = new[] { Clip ("missile launch"), Clip ("missile blast") };
			OilSplat oil = Add<OilSplat> ("Oil " + i, pool);
			// Fades in by 0.05, holds full until 0.9, then falls to 0 at 1.
			oil.oilFader = Curve (0, 0, 0.05f, 1, 0.9f, 1, 1, 0);
			oil.groundLayer = 1 << GroundLayer;
			// A flat 3 by 3 trigger: karts drive through it, and KartController spins a kart whose
			// trigger finds an OilSplat in use.
			Box (oil.gameObject, Vector3.zero, new Vector3 (3, 0.5f, 3), true);
			Renderer r = Rend ("Bomb " + i, pool);
			Dinamite bomb = r.gameObject.AddComponent<Dinamite> ();
			// The bomb's own material is its normal look; the shared shine is the other.
			bomb.normal = r.material;
			bomb.shine = shine;
			bomb.sounds = new[] { Clip ("bomb fuse"), Clip ("bomb blast") };
		}
	}

	static GameObject Shop (GameObject ui, SkinSetter sSt, UpgradeSetter uSt)
	{
		GameObject shop = Make ("UIShop", ui);
		ShopManager m = shop.AddComponent<ShopManager> ();
		m.sSt = sSt;
		m.uSt = uSt;
		m.corLock = Color.gray;
		m.corUnlock = Color.white;
		m.corSelected = Color.yellow;
		m.corBotaoBuy = Color.green;
		m.corBotaoEquip = Color.yellow;
		m._sUpgradeON = new Sprite { name = "level on" };
		m._sUpgradeOFF = new Sprite { name = "level off" };
		m.txtTotalCoins = Label ("Coins", shop, "0");
		string[] tabs = { "Skins", "Karts", "Upgrades" };
		m.abasLoja = new ShopManager.Abas[tabs.Length];
		GameObject[] pages = new GameObject[tabs.Length];
		// Each tab gets its object, one page, a page button and a buy button with label and image,
		// all under the tab, while its tab button goes on the shop itself.
		for (int i = 0; i < tabs.Length; i++) {
			GameObject aba = Make (tabs [i], shop);
			pages [i] = Make (tabs [i] + " Page 1", aba);
			GameObject buy = Make ("Buy Button", aba);
			buy.AddComponent<Button> ();
			m.abasLoja [i] = new ShopManager.Abas {
				Aba = aba, paginas = new[] { pages [i] }, btnAbas = new[] { Btn ("Page 1", aba) }, btnAba = Btn (tabs [i] + " Tab", shop),
				btnBuy = buy, txtButtonBuy = Label ("Label", buy, "Buy"), imgButtonBuy = buy.AddComponent<Image> (), txtName = Label ("Name", aba, "")
			};
		}
		m.skinsPlayer = new ShopManager.CharacterData[SkinNames.Length];
		for (int i = 0; i < SkinNames.Length; i++) {
			// Pages follow the tab order: 0 skins, 1 karts, 2 upgrades.
			GameObject item = ShopItem (pages [0], SkinNames [i], true);
			// Child indices follow ShopItem's order, equipped mark 0, price 1, coin 2, and the
			// price label is the entry's only Text; price i * 100 makes the first skin free and
			// the last cost 500.
			m.skinsPlayer [i] = new ShopManager.CharacterData {
				name = SkinNames [i], price = i * 100, background = item.GetComponent<Image> (), imgEquiped = item.transform.GetChild (0).gameObject,
				oPrice = item.transform.GetChild (1).gameObject, imgCoin = item.transform.GetChild (2).gameObject, txtPrice = item.GetComponentInChildren<Text> ()
			};
		}
		string[] karts = { "Classic", "Speedster", "Monster" };
		m.kartsPlayer = new ShopManager.KartData[karts.Length];
		for (int i = 0; i < karts.Length; i++) {
			GameObject item = ShopItem (pages [1], karts [i], true);
			// Kart prices run 0, 200 and 400.
			m.kartsPlayer [i] = new ShopManager.KartData {
				name = karts [i], price = i * 200, background = item.GetComponent<Image> (), imgEquiped = item.transform.GetChild (0).gameObject,
				oPrice = item.transform.GetChild (1).gameObject, imgCoin = item.transform.GetChild (2).gameObject, txtPrice = item.GetComponentInChildren<Text> ()
			};
		}
		m.upgrades = new ShopManager.UpgradesData[Upgrades.Length];
		for (int i = 0; i < Upgrades.Length; i++) {
			// With no equipped mark, price is child 0 and coin child 1, and the five level images
			// come after as children 2 to 6.
			GameObject item = ShopItem (pages [2], Upgrades [i], false);
			Image[] lvls = new Image[5];
			for (int l = 0; l < lvls.Length; l++) {
				lvls [l] = Img ("Level " + (l + 1), item);
			}
			m.upgrades [i] = new ShopManager.UpgradesData {
				name = Upgrades [i], price = 50, background = item.GetComponent<Image> (), lvls = lvls,
				oPrice = item.transform.GetChild (0).gameObject, imgCoin = item.transform.GetChild (1).gameObject, txtPrice = item.GetComponentInChildren<Text> ()
			};
		}
		Btn ("Back", shop);
		return shop;
	}

	/// <summary>
	/// A shop entry: its background, then the equipped mark (skins and karts only), the price and
	/// the coin icon.
	/// </summary>
	static GameObject ShopItem (GameObject page, string name, bool equipped)
	{
		// The background is an Image without a sprite, named after the entry.
		GameObject item = Img (name, page).gameObject;
		if (equipped) {
			Img ("Equipped", item, "equipped");
		}
		Label ("Price", item, "");
		Img ("Coin", item, "coin");
		return item;
	}

	static GameObject EndLevel (GameObject ui)
	{
		GameObject end = Make ("UIEndLevel", ui);
		// Built hidden; Show skips it until something activates it.
		end.SetActive (false);
		EndGameManager m = end.AddComponent<EndGameManager> ();
		// Six rows, one per place, as many as a course has spawn points.
		m.posEnd = new EndGameManager.Posicoes[6];
		for (int i = 0; i < m.posEnd.Length; i++) {
			GameObject row = Make ("Place " + (i + 1), end);
			m.posEnd [i] = new EndGameManager.Posicoes {
				imgPlayer = Img ("Portrait", row), txtPlayer = Label ("Name", row, ""),
				burst1 = Img ("Item 1", row), burst2 = Img ("Item 2", row), burst3 = Img ("Item 3", row)
			};
		}
		m.sptPlayer = new Sprite[skins.Length];
		for (int i = 0; i < skins.Length; i++) {
			m.sptPlayer [i] = new Sprite { name = "portrait " + SkinNames [i] };
		}
		// One sprite for each Item value from 0 up to NONE, so the index is the item's value and
		// NONE has its own.
		m.sptPowerUP = new Sprite[(int)Item.NONE + 1];
		for (int i = 0; i < m.sptPowerUP.Length; i++) {
			m.sptPowerUP [i] = new Sprite { name = ((Item)i).ToString () };
		}
		m.gold = Label ("Gold", end, "");
		m.newCourse = Make ("New Course", end);
		Label ("Text", m.newCourse, "New course!");
		m.btnNext = Btn ("Next", m.newCourse).gameObject;
		m.newCourse.AddComponent<Renderer> ();
		m.newCourse.AddComponent<ShineRenderer> ();
		m.getFirst = Label ("Get First", end, "Get first place to open the next course").gameObject;
		foreach (string b in new[] { "Restart", "Home", "Ranking", "Achievements" }) {
			Btn (b, end);
		}
		return end;
	}

	/// <summary>
	/// One course: a ring of track points with the start at point 0, six spawn points just before
	/// it, item boxes, the countdown, the tutorial and the race HUD.
	/// </summary>
	static GameObject Course (int id)
	{
		GameObject course = Make ("Course " + id, null);
		// A 200 by 200 ground under a ring whose radius is only 30.
		Ground (course, 200);
		TextMesh countDown = Add<TextMesh> ("(CountDown)", course);
		// Point 0 lies at (30, 0, 0), so the countdown floats 3 up and 5 along the track past the
		// start.
		countDown.transform.localPosition = new Vector3 (TrackRadius, 3, 5);

		TrackPoint[] points = new TrackPoint[TrackPoints];
		for (int i = 0; i < points.Length; i++) {
			points [i] = Add<TrackPoint> ("TrackPoint", course);
			points [i].transform.localPosition = OnTrack (i, 0);
			// Facing a spot 0.01 points further on turns each point along the ring; at point 0
			// that is +z.
			points [i].transform.localRotation = Quaternion.LookRotation (OnTrack (i + 0.01f, 0) - OnTrack (i, 0));
			// bestPlace repeats -2, 0, 2 from point 0, as (0 % 3 - 1) * 2 = -2 and (1 % 3 - 1) * 2
			// = 0; the AI aims that far along the point's right.
			points [i].bestPlace = (i % 3 - 1) * 2f;
			// A 14-wide, 4-high trigger centred 2 up spans the road, so a kart crossing it
			// anywhere reports the point.
			Box (points [i].gameObject, new Vector3 (0, 2, 0), new Vector3 (14, 4, 2), true);
		}
		for (int i = 0; i < points.Length; i++) {
			// Linked once every point exists; the modulo sends the last point back to point 0, so
			// each point has exactly one next.
			points [i].next = new[] { points [(i + 1) % points.Length] };
		}
		points [0].RenameStart (0);

		for (int i = 0; i < 6; i++) {
			// Even spawns at x 28 and odd at 32, two per row at z -4, -7 and -10: spawn 3 is at
			// (32, 0, -7), behind point 0 at z 0, which faces +z.
			GameObject pos = Make ("KartPos " + i, course, TrackRadius + (i % 2 == 0 ? -2 : 2), 0, -4 - 3 * (i / 2));
			pos.tag = "KartPos";
		}
		// Two rows of three boxes, at 2.5 and 6.5 points round the ring, 3 units inside, on and
		// outside the line, lifted 1: at 2.5 with side 1 that is (0, 1, 33).
		foreach (float at in new[] { 2.5f, 6.5f }) {
			for (int side = -1; side <= 1; side++) {
				ItemBlock box = Add<ItemBlock> ("ItemBlock", course);
				box.transform.localPosition = OnTrack (at, side * 3) + Vector3.up;
				box.colors = new[] { Rend ("Red", box.gameObject).gameObject, Rend ("Green", box.gameObject).gameObject, Rend ("Blue", box.gameObject).gameObject };
				box.scaleAnim = Curve (0, 1, 1, 0);
				box.moveAnim = Curve (0, 0, 1, 1);
				Box (box.gameObject, Vector3.zero, new Vector3 (1.5f, 1.5f, 1.5f), true);
			}
		}

		TutorialController tutorial = Add<TutorialController> ("Tutorial", course);
		string[] tips = { "Steer with left and right", "Accelerate with up, brake with down", "Take item boxes and use them with Space" };
		tutorial.tutos = new GameObject[tips.Length];
		for (int i = 0; i < tips.Length; i++) {
			tutorial.tutos [i] = Make ("Tutorial " + (i + 1), tutorial.gameObject);
			Label ("Text", tutorial.tutos [i], tips [i]);
			// Only the first tip starts active.
			tutorial.tutos [i].SetActive (i == 0);
		}

		GameObject guiRace = Make ("guiRace", course);
		Label ("Text", guiRace, "Race!");
		// The race HUD starts hidden; Show lists it only once it is active.
		guiRace.SetActive (false);

		TrackController track = course.AddComponent<TrackController> ();
		track.kartPrefab = KartPrefab ();
		track.guiRace = guiRace;
		track.iLevel = id;
		// Course 0 is very easy, course 5 very hard.
		track.difficulty = (IALevel)(id * 4 / (Courses - 1));
		Engine.Prefab (course);
		return course;
	}

	/// <summary>
	/// A place on the ring: at point number i (fractions between points), side units outwards.
	/// </summary>
	static Vector3 OnTrack (float i, float side)
	{
		// A full turn is TrackPoints points, so point 2.5 is a quarter turn: OnTrack (2.5f, 0) is
		// about (0, 0, 30), and side 3 moves it out to radius 33.
		float a = i * 2 * Mathf.PI / TrackPoints;
		return new Vector3 (Mathf.Cos (a), 0, Mathf.Sin (a)) * (TrackRadius + side);
	}

	static GameObject KartPrefab ()
	{
		GameObject kart = Make ("Kart", null);
		GameObject[] bodies;
		GameObject[][] tires;
		SkinSetter st = KartModel (kart, out bodies, out tires);
		KartController k = kart.AddComponent<KartController> ();
		// The kart's Upgrades gets the same three bodies and, through SetTires, the six tire sets.
		k.upgrades = new Upgrades { karts = bodies };
		SetTires (k.upgrades, tires);
		kart.AddComponent<Rigidbody> ();
		// A solid 1.5 by 1 by 2.5 box whose bottom rests on the kart's origin.
		Box (kart, new Vector3 (0, 0.5f, 0), new Vector3 (1.5f, 1, 2.5f), false);
		StarShiner shiner = kart.AddComponent<StarShiner> ();
		// The star look covers the driver's two models and the helmet, not the bodies or tires.
		shiner.renders = new[] { st.modelOverlay.GetComponent<Renderer> (), st.modelNormal.GetComponent<Renderer> (), st.car [0] };
		shiner.shine = shine;

		Renderer turboRender = Rend ("Turbo", kart, 0, 0.5f, -1.3f);
		// The turbo renderer and both flames start off; KartController starts the effect through
		// PlayTurbo.
		turboRender.enabled = false;
		TurboAnimation turbo = turboRender.gameObject.AddComponent<TurboAnimation> ();
		turbo.trailLength = Curve (0, 0.5f, 1, 0);
		Add<TrailRenderer> ("Trail Left", turbo.gameObject).transform.localPosition = new Vector3 (-0.5f, 0, 0);
		Add<TrailRenderer> ("Trail Right", turbo.gameObject).transform.localPosition = new Vector3 (0.5f, 0, 0);
		turbo.flames = new[] { Rend ("Flame Left", turbo.gameObject).gameObject, Rend ("Flame Right", turbo.gameObject).gameObject };
		foreach (GameObject f in turbo.flames) {
			f.SetActive (false);
		}

		Add<PlayerArrow> ("Arrow", kart).transform.localPosition = new Vector3 (0, 3, 0);
		// The sun casts the shadow to one side, whichever way the kart turns.
		CopyFollow shadow = Add<CopyFollow> ("Shadow", kart);
		shadow.transform.localPosition = new Vector3 (0.5f, 0.05f, -0.5f);
		shadow.alvo = kart.transform;
		shadow.copyY = false;
		Engine.Prefab (kart);
		return kart;
	}

	/// <summary>
	/// The second part: a car with four wheels on a square of ground, with nothing past its edges.
	/// </summary>
	public static void Car ()
	{
		// A 40 by 40 ground at the origin, with its top at y = 0; the car starts 1 unit above it.
		Ground (null, 40);
		GameObject car = Make ("Car", null, 0, 1, 0);
		CarPhysics physics = car.AddComponent<CarPhysics> ();
		physics.speed = 0.3f;
		physics.tireGrip = 2;
		physics.turnSpeed = 90;
		physics.sideGrip = 0.3f;
		physics.turnStopSmooth = 5;
		physics.breakGrip = 0.3f;
		physics.gravity = 0.2f;
		physics.wheelDistanceMax = 1;
		physics.wheelSize = 0.6f;
		physics.carHeight = 0.5f;
		CarModelTransform model = car.AddComponent<CarModelTransform> ();
		model.carro = Rend ("Body", car).transform;
		physics.wheels = new WheelController[4];
		for (int w = 0; w < 4; w++) {
			// Wheels 1 and 2 sit at z 1.2 and wheels 3 and 4 at -1.2; the odd-numbered ones are at
			// x -0.8.
			WheelController wheel = Make ("Wheel " + (w + 1), car, w % 2 == 0 ? -0.8f : 0.8f, 0, w < 2 ? 1.2f : -1.2f).AddComponent<WheelController> ();
			// The model is a child of the wheel, and ShowCar prints this child's height and spin.
			wheel.t = Rend ("Wheel Model", wheel.gameObject).transform;
			physics.wheels [w] = wheel;
		}
	}
}
