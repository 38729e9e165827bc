// Stand-in for the Unity engine, written for this kart game: the frame loop the host drives
// (Engine), time, coroutines, Invoke, input and random numbers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Host hooks: run frames, mark prefabs, reset the scene for a test.</summary>
	public static class Engine
	{
		public static int exceptions;

		internal static readonly List<GameObject> objects = new();
		internal static readonly List<Component> components = new();
		internal static readonly List<MonoBehaviour> behaviours = new(), unstarted = new();
		internal static readonly List<Rigidbody> bodies = new();
		internal static readonly List<Collider> colliders = new();
		internal static readonly List<Coroutine> coroutines = new();
		internal static readonly List<Object> pending = new();
		static readonly List<Invocation> invokes = new();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new();
		static readonly string[] phases = { "FixedUpdate", "Update", "LateUpdate" };
		const float Step = 0.02f;
		static int frame;
		static double now, real, fixedTime;

		sealed class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; public bool repeat, done; }

		/// <summary>Marks a root and its hierarchy as a prefab, outside the running scene.</summary>
		public static void Prefab(GameObject root)
		{
			root.inScene = false;
			foreach (var k in root.transform.kids) Prefab(k.gameObject);
		}

		/// <summary>Runs frames of 0.02 s of real time.</summary>
		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds / Step);
			for (int i = 0; i < n; i++) Frame();
		}

		/// <summary>Destroys every scene object and prefab at once and puts time, input and Random back.</summary>
		public static void Reset()
		{
			foreach (var g in objects) {
				g.destroyed = true;
				foreach (var c in g.comps) c.destroyed = true;
			}
			objects.Clear(); components.Clear(); behaviours.Clear(); unstarted.Clear(); bodies.Clear();
			colliders.Clear(); coroutines.Clear(); invokes.Clear(); pending.Clear();
			Physics.Clear(); Input.Clear(); Random.Reseed();
			frame = exceptions = 0;
			now = real = fixedTime = AudioSettings.dspTime = 0;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
		}

		static void Frame()
		{
			frame++;
			Time.deltaTime = Step * Time.timeScale;
			StartPass();
			fixedTime += Step * Time.timeScale;
			while (fixedTime > Step - 1e-7) {
				fixedTime -= Step;
				Time.deltaTime = Step;
				Each(0);
				Physics.Simulate();
				Resume(true);
			}
			Time.deltaTime = Step * Time.timeScale;
			Each(1);
			Resume(false);
			RunInvokes();
			Each(2);
			Flush();
			Input.Release();
			now += Step * Time.timeScale;
			real += Step;
			Time.time = (float)now;
			AudioSettings.dspTime = real;
		}

		static void StartPass()
		{
			for (bool any = true; any;) {
				any = false;
				for (int i = 0; i < unstarted.Count; i++) {
					var b = unstarted[i];
					if (b.destroyed || !b.go.inScene) { unstarted.RemoveAt(i--); continue; }
					if (!b.Live) continue;
					unstarted.RemoveAt(i--);
					b.started = any = true;
					if (b.start != null) Guard(b.start, b, "Start");
				}
			}
		}

		static void Each(int phase)
		{
			int n = behaviours.Count;
			for (int i = 0; i < n; i++) {
				var b = behaviours[i];
				var a = phase == 0 ? b.fixedUpdate : phase == 1 ? b.update : b.lateUpdate;
				if (a != null && b.started && b.Live) Guard(a, b, phases[phase]);
			}
		}

		static void Guard(Action a, object owner, string method)
		{
			try { a(); } catch (Exception e) { Report(e, owner, method); }
		}

		/// <summary>Prints an exception thrown from game code and counts it, as the console does.</summary>
		public static void Report(Exception e, object owner, string method)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			exceptions++;
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " (" + owner.GetType().Name + "." + method + ")");
		}

		internal static bool Found(Component c) => !c.destroyed && c.go.inScene && c.go.activeInHierarchy;

		internal static void Register(Component c)
		{
			components.Add(c);
			if (c is Rigidbody r) bodies.Add(r);
			if (c is Collider col) colliders.Add(col);
			if (c is MonoBehaviour b) {
				behaviours.Add(b);
				unstarted.Add(b);
				b.start = Bind(b, "Start");
				b.update = Bind(b, "Update");
				b.fixedUpdate = Bind(b, "FixedUpdate");
				b.lateUpdate = Bind(b, "LateUpdate");
			}
		}

		static Action Bind(MonoBehaviour b, string name)
		{
			var m = Method(b.GetType(), name, 0);
			return m == null ? null : (Action)Delegate.CreateDelegate(typeof(Action), b, m, false) ?? (() => m.Invoke(b, null));
		}

		/// <summary>The method of that name and parameter count, whatever its access, on the type or a base.</summary>
		static MethodInfo Method(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			if (methods.TryGetValue(key, out var found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
			return methods[key] = found;
		}

		/// <summary>Calls a message method by name; false if the behaviour has none.</summary>
		internal static bool Send(MonoBehaviour b, string name, object arg)
		{
			var m = Method(b.GetType(), name, arg == null ? 0 : 1);
			if (m == null) return false;
			try { m.Invoke(b, arg == null ? null : new[] { arg }); } catch (Exception e) { Report(e, b, name); }
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			string n = routine.GetType().Name;
			int a = n.IndexOf('<'), z = n.IndexOf('>');
			var c = new Coroutine { owner = owner, routine = routine, name = a >= 0 && z > a ? n.Substring(a + 1, z - a - 1) : n };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try {
				if (!c.routine.MoveNext()) { c.done = true; return; }
			} catch (Exception e) { c.done = true; Report(e, c.owner, c.name); return; }
			c.wait = c.routine.Current;
			c.frame = frame;
			if (c.wait is WaitForSeconds w) c.until = now + w.seconds;
		}

		// After a fixed step: those on WaitForFixedUpdate. After Update: the rest, from the next frame on.
		static void Resume(bool fixedStep)
		{
			int n = coroutines.Count;
			for (int i = 0; i < n; i++) {
				var c = coroutines[i];
				if (c.done) continue;
				if (c.owner.destroyed) { c.done = true; continue; }
				// A yielded Coroutine counts here as a plain one-frame wait, so the caller resumes
				// in the next frame after Update. Unity instead waits until that inner coroutine
				// has finished.
				bool due = c.wait is WaitForFixedUpdate ? fixedStep
					: !fixedStep && c.frame < frame && (!(c.wait is WaitForSeconds) || now >= c.until - 1e-6);
				if (due && c.owner.Live) Advance(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour b, string method, float time, float rate, bool repeat) =>
			invokes.Add(new Invocation { owner = b, method = method, due = now + time, rate = rate, repeat = repeat });

		internal static void CancelInvoke(MonoBehaviour b, string method)
		{
			foreach (var v in invokes)
				if (ReferenceEquals(v.owner, b) && v.method == method) v.done = true;
		}

		static void RunInvokes()
		{
			int n = invokes.Count;
			for (int i = 0; i < n; i++) {
				var v = invokes[i];
				if (v.done || now < v.due - 1e-6) continue;
				if (v.owner.destroyed) { v.done = true; continue; }
				if (v.repeat && v.rate > 0) v.due += v.rate; else v.done = true;
				if (!Send(v.owner, v.method, null))
					Console.WriteLine("Trying to Invoke method: " + v.owner.GetType().Name + "." + v.method + " couldn't be called.");
			}
		}

		static void Flush()
		{
			if (pending.Count > 0) {
				var list = pending.ToArray();
				pending.Clear();
				foreach (var o in list) Kill(o);
				objects.RemoveAll(x => x.destroyed);
				components.RemoveAll(x => x.destroyed);
				behaviours.RemoveAll(x => x.destroyed);
				bodies.RemoveAll(x => x.destroyed);
				colliders.RemoveAll(x => x.destroyed);
			}
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
			invokes.RemoveAll(v => v.done || v.owner.destroyed);
		}

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g) {
				g.transform.p?.kids.Remove(g.transform);
				g.transform.p = null;
				KillTree(g);
			} else if (o is Component c) {
				// Destroying a Transform is silently ignored in this stub. Unity refuses it too,
				// but logs an error saying a Transform cannot be destroyed.
				if (c is Transform) return;
				c.destroyed = true;
				c.go.comps.Remove(c);
			} else o.destroyed = true;
		}

		static void KillTree(GameObject g)
		{
			g.destroyed = true;
			foreach (var c in g.comps) c.destroyed = true;
			foreach (var k in g.transform.kids) KillTree(k.gameObject);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Fixed at 0.02 s with no setter in this stub, matching Step above. Unity lets scripts set
		/// Time.fixedDeltaTime.
		/// </summary>
		public static float fixedDeltaTime => 0.02f;
		public static float timeScale { get; set; } = 1;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object wait;	// what it yielded last, in which frame, and until when
		internal int frame;
		internal double until;
		internal bool done;
	}

	public enum KeyCode
	{
		None, Space, Escape, Return, LeftArrow, RightArrow, UpArrow, DownArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	/// <summary>Input the host sets: axes stay until changed, held keys until let go; a key is down and a
	/// click lasts one frame.</summary>
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new();
		static readonly HashSet<KeyCode> keys = new(), down = new();
		static readonly HashSet<int> clicks = new();

		/// <summary>
		/// Returns the last value the host set, at once and unsmoothed, and 0 for a name never set.
		/// Unity smooths keyboard axes over time and throws for an axis that is not defined.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetMouseButtonDown(int button) => clicks.Contains(button);

		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
		public static void PressKey(KeyCode key) { keys.Add(key); down.Add(key); }
		public static void ReleaseKey(KeyCode key) => keys.Remove(key);
		public static void PressMouse(int button) => clicks.Add(button);

		internal static void Release() { down.Clear(); clicks.Clear(); }	// at the end of each frame
		internal static void Clear() { Release(); keys.Clear(); axes.Clear(); }
	}

	public static class Random
	{
		static System.Random rng = new();
		/// <summary>
		/// Reset gives a fixed seed, so runs after it repeat the same numbers. Unity seeds its
		/// generator differently on each start.
		/// </summary>
		internal static void Reseed() => rng = new System.Random(12345);
		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned. Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}
}
