// Stand-in for the Unity engine, written for this kart game: the rest of what its scripts touch.
// Nothing is drawn or heard: renderers, materials and the camera only hold state, audio sources
// print what they start, and PlayerPrefs live in memory.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> data = new();

		public static bool HasKey(string key) => data.ContainsKey(key);
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => data[key] = value;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) => data[key] = value;
		public static void DeleteAll() => data.Clear();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Gizmos
	{
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public static class Screen
	{
		public static int width => 1920;
		public static int height => 1080;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The enabled camera on the first active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (var c in Engine.components)
					if (c is Camera cam && cam.enabled && c.go.tag == "MainCamera" && Engine.Found(c)) return cam;
				return null;
			}
		}

		/// <summary>Plain perspective: screen z is the depth in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2) * position.z, w = h * Screen.width / Screen.height;
			var local = new Vector3((position.x / Screen.width * 2 - 1) * w, (position.y / Screen.height * 2 - 1) * h, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;

		/// <summary>Reading gives this renderer its own copy of a material someone else set.</summary>
		public Material material
		{
			get
			{
				if (mat is not null && !ReferenceEquals(mat.owner, this)) mat = new Material(mat) { owner = this };
				return mat;
			}
			set => mat = value;
		}
	}

	public class TrailRenderer : Renderer
	{
		public float time;
	}

	public class Material : Object
	{
		public Texture mainTexture;
		internal Renderer owner;

		public Material() { }
		public Material(Material source) { name = source.name; mainTexture = source.mainTexture; }
	}

	public class Texture : Object
	{
		public int height;
	}

	public class Sprite : Object { }

	public class TextMesh : Component
	{
		public string text;
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }

		/// <summary>Linear between keys, held at the first and last key's value outside them.</summary>
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++) {
				Keyframe a = keys[i - 1], b = keys[i];
				if (time <= b.time) return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
			}
			return keys[keys.Length - 1].value;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public static class AudioSettings
	{
		/// <summary>Real time in seconds.</summary>
		public static double dspTime { get; internal set; }
	}

	/// <summary>Prints what it starts and stops; clip is the last clip started.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, playOnAwake = true, isPlaying;

		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1);
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			this.clip = clip;
			isPlaying = true;
			Say("plays " + Name(clip));
		}

		public void PlayScheduled(double time)
		{
			isPlaying = true;
			Say("schedules " + Name(clip) + " at " + time.ToString("0.###", CultureInfo.InvariantCulture) + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			if (isPlaying) Say("stops " + Name(clip));
			isPlaying = false;
		}

		void Say(string what) => Console.WriteLine("[audio] " + go.name + " " + what);
		static string Name(AudioClip c) => c is null ? "null" : c.name;
	}
}
