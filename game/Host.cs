// The start's commands: the player's clicks and keys handed to the game, the loop run for a while,
// and the screen printed.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
	/// <summary>
	/// Loads the scene named by the first argument, or the menu, then runs one command per input
	/// line until input ends or a line trims to "quit". A missing word, an unparsable number or an
	/// unknown key name prints the help instead of stopping; any other exception ends the program.
	/// </summary>
	public static void Main (string[] args)
	{
		Load (args.Length > 0 ? args [0] : "menu");
		string line;
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			try {
				Command (line);
			} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
				// No case is named "help", so this falls to the default branch and prints the
				// command list.
				Command ("help");
			}
		}
	}

	/// <summary>
	/// Builds the menu, or with "car" the second part's car, and runs its first frame.
	/// </summary>
	public static void Load (string scene)
	{
		if (scene == "car") {
			Scenes.Car ();
		} else {
			Scenes.Menu ();
		}
		Engine.Run (0.02f);
	}

	public static void Command (string line)
	{
		// Runs of spaces give no empty words, and a blank line returns here without running a
		// frame.
		string[] w = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return;
		}
		switch (w [0]) {
		case "click":
			// With a third word, "click LevelSelect.clickLevel 2" passes the int 2, and that int
			// also picks which overload Click looks up.
			Click (w [1], w.Length > 2 ? new object[] { int.Parse (w [2]) } : new object[0]);
			Engine.Run (0.02f);
			break;
		case "axis":
			// Only sets the axis; it acts in the frames that a later key, tap or wait runs.
			Input.SetAxis (w [1], float.Parse (w [2], CultureInfo.InvariantCulture));
			break;
		case "key":
			// Case is ignored, so "space" gives KeyCode.Space; an unknown name throws
			// ArgumentException, which Main turns into the help.
			KeyCode key = (KeyCode)Enum.Parse (typeof(KeyCode), w [1], true);
			Input.PressKey (key);
			// The key stays down for the given seconds, one 0.02 step by default, and is released
			// only after that run.
			Engine.Run (w.Length > 2 ? float.Parse (w [2], CultureInfo.InvariantCulture) : 0.02f);
			Input.ReleaseKey (key);
			break;
		case "tap":
			Input.PressMouse (0);
			Engine.Run (0.02f);
			break;
		case "wait":
			Engine.Run (float.Parse (w [1], CultureInfo.InvariantCulture));
			break;
		case "show":
			// Scenes.Car builds no UIManager, so a false instance means the car scene and its own
			// printout.
			if (UIManager.instance) {
				Show ();
			} else {
				ShowCar ();
			}
			break;
		default:
			Console.WriteLine ("commands: click <Component>.<method> [int], axis <name> <value>, key <name> [seconds], tap, wait <seconds>, show, quit");
			break;
		}
	}

	/// <summary>
	/// A button press: the public method on the active component of that type (the command then
	/// runs the frame, as key and tap do).
	/// </summary>
	static void Click (string target, object[] args)
	{
		// Without a dot, p[1] throws once the type is found, and Main prints the help.
		string[] p = target.Split ('.');
		Type type = typeof(UIManager).Assembly.GetType (p [0]);
		Object component = type == null ? null : Object.FindObjectOfType (type);
		// The argument types are the parameter types searched for: one int finds Name(int), none
		// finds the parameterless overload.
		MethodInfo method = type == null ? null : type.GetMethod (p [1], BindingFlags.Public | BindingFlags.Instance, null, Array.ConvertAll (args, a => a.GetType ()), null);
		if (!component || method == null) {
			Console.WriteLine ("nothing to click: " + target);
			return;
		}
		try {
			method.Invoke (component, args);
		} catch (TargetInvocationException e) {
			// TargetInvocationException wraps what the invoked method threw, so the error is
			// reported with its component and method name and the loop goes on.
			Engine.Report (e, component, p [1]);
		}
	}

	static void Show ()
	{
		UIManager ui = UIManager.instance;
		TrackController track = TrackController.Instance;
		TutorialController tutorial = Object.FindObjectOfType<TutorialController> ();
		// The race HUD and the tutorial exist only while a course is loaded; their null entries
		// fail the check below and are skipped.
		GameObject[] panels = { ui.UIMain, ui.UIShop, ui.UISelectLevel, ui.UIEndLevel, ui.UIPause, ui.UIGame, track ? track.guiRace : null, tutorial ? tutorial.gameObject : null };
		foreach (GameObject panel in panels) {
			if (panel && panel.activeInHierarchy) {
				Console.WriteLine ("[" + panel.name + "]");
				ShowUI (panel.transform, "  ");
			}
		}
		foreach (TextMesh t in Object.FindObjectsOfType<TextMesh> ()) {
			if (!string.IsNullOrEmpty (t.text)) {
				Console.WriteLine (t.name + ": " + t.text);
			}
		}
		if (track && track.karts != null) {
			foreach (KartInfo k in track.karts) {
				Console.WriteLine ("kart " + k.kart.carID + ": place " + track.GetMyPlace (k.kart.carID) + ", lap " + track.GetMyLap (k.kart.carID) + ", item " + k.kart.item + (k.player ? ", player" : ""));
			}
		}
	}

	/// <summary>
	/// Walks the tree depth first, adding two spaces per level; an inactive child is skipped with
	/// its whole subtree. A menu button prints its own line tagged [button], with "Label: Play"
	/// indented under it.
	/// </summary>
	static void ShowUI (Transform t, string indent)
	{
		for (int i = 0; i < t.childCount; i++) {
			GameObject go = t.GetChild (i).gameObject;
			if (!go.activeSelf) {
				continue;
			}
			Text text = go.GetComponent<Text> ();
			Button button = go.GetComponent<Button> ();
			Image image = go.GetComponent<Image> ();
			string line = go.name;
			if (button) {
				line += button.interactable ? " [button]" : " [button, off]";
			}
			if (image && image.sprite) {
				line += " <" + image.sprite.name + ">";
			}
			if (text) {
				line += ": " + text.text;
			}
			Console.WriteLine (indent + line);
			ShowUI (go.transform, indent + "  ");
		}
	}

	static void ShowCar ()
	{
		CarPhysics car = Object.FindObjectOfType<CarPhysics> ();
		Console.WriteLine ("car at " + car.transform.position + ", heading " + car.transform.rotation.eulerAngles.y.ToString ("0") + (car.onGround ? ", on the ground" : ", in the air"));
		foreach (WheelController w in car.wheels) {
			// Height and spin are read from each wheel's model child, not from the wheel object
			// itself.
			Console.WriteLine ("  " + w.name + ": height " + w.t.localPosition.y.ToString ("0.00") + ", spin " + w.t.localRotation.eulerAngles.x.ToString ("0"));
		}
	}
}
