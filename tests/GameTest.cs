using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean scene, clean PlayerPrefs and time at zero, loads the start's scene
/// and types commands as a player would; what the game prints is kept. No exception may escape.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter ();

	protected GameTest (string scene = "menu")
	{
		Console.SetOut (output);
		Engine.Reset ();
		PlayerPrefs.DeleteAll ();
		Host.Load (scene);
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		Assert.True (Engine.exceptions == 0, output.ToString ());
	}

	protected void Do (params string[] commands)
	{
		foreach (string c in commands) {
			Host.Command (c);
		}
	}

	/// <summary>
	/// What the game printed since the last call.
	/// </summary>
	protected string Printed ()
	{
		string s = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return s;
	}

	protected static T Find<T> () where T : Object
	{
		return Object.FindObjectOfType<T> ();
	}

	protected static GameObject Go (string name)
	{
		return GameObject.Find (name);
	}

	/// <summary>
	/// Runs the game until done holds, a tenth of a second at a time.
	/// </summary>
	protected static void Until (Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done (); t += 0.1f) {
			Engine.Run (0.1f);
		}
		Assert.True (done ());
	}

	/// <summary>
	/// Opens a course from the menu, past the tutorial, until GO!.
	/// </summary>
	protected TrackController Race (int course = 0)
	{
		PlayerPrefs.SetInt ("Tutorial", 1);
		Do ("click UIManager.clickPlay", "click LevelSelect.clickLevel " + course);
		Until (() => TrackController.Instance && TrackController.Instance.state == GameState.RACE, 8);
		return TrackController.Instance;
	}

	/// <summary>
	/// Ends the race with the player at that place, the others in the places left.
	/// </summary>
	protected static void Finish (TrackController track, int place)
	{
		int[] others = Enumerable.Range (0, 6).Where (r => r != place - 1).ToArray ();
		int next = 0;
		foreach (KartInfo k in track.karts) {
			k.overallPosition = k.player ? place - 1 : others [next++];
		}
		track.SortPlayers ();
		track.SetEndGame ();
	}

	protected static KartController Player {
		get { return TrackController.Instance.karts.First (k => k.player).kart; }
	}

	/// <summary>
	/// The signed turn from one heading to another, in degrees.
	/// </summary>
	protected static float Turn (float from, float to)
	{
		return ((to - from) % 360 + 540) % 360 - 180;
	}

	/// <summary>
	/// A hit kart spins at 720 degrees a second; a driving kart turns far slower.
	/// </summary>
	protected static bool Spinning (KartController k)
	{
		Quaternion before = k.transform.rotation;
		Engine.Run (0.06f);
		return Quaternion.Angle (before, k.transform.rotation) > 20;
	}
}
