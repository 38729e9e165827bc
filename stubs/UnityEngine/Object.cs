// Stand-in for the Unity engine, written for this kart game: objects, game objects, components and
// behaviours of the one running scene, with the engine's "destroyed equals null" rule and
// Instantiate's copy of a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		/// <summary>Takes effect at the end of the current frame.</summary>
		public static void Destroy(Object obj) { if (obj) Engine.pending.Add(obj); }
		/// <summary>
		/// The body is empty in this stub, so the call does nothing; in Unity it keeps the object
		/// alive when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object FindObjectOfType(Type type)
		{
			foreach (var c in Engine.components)
				if (type.IsInstanceOfType(c) && Engine.Found(c)) return c;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (var c in Engine.components)
				if (c is T t && Engine.Found(c)) found.Add(t);
			return found.ToArray();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? (original as Component)?.gameObject;
			if (source is null) throw new ArgumentException("Instantiate needs a GameObject or a Component");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<Component>();
			GameObject copy = CloneTree(source, null, map, pairs);
			foreach (var c in pairs) CopyFields(c, map[c], c.GetType(), map);
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<object, object> map, List<Component> pairs)
		{
			// The copy keeps the source's name unchanged here, whereas Unity's Instantiate adds
			// "(Clone)" to the name of the copied root.
			var g = new GameObject(s.name) { tag = s.tag, layer = s.layer, active = s.active };
			Transform t = g.transform, st = s.transform;
			map[s] = g;
			map[st] = t;
			if (parent is not null) { t.p = parent; parent.kids.Add(t); }
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (var c in s.comps) {
				if (c is Transform) continue;
				map[c] = g.AddComponent(c.GetType());
				pairs.Add(c);
			}
			foreach (var k in st.kids) CloneTree(k.gameObject, t, map, pairs);
			return g;
		}

		// Copies what the engine serializes: public fields (or [SerializeField]) of serializable types
		// for game classes, every field for the engine's own classes.
		static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
		{
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType) {
				bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
					if (!engine && (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serialized(f.FieldType))) continue;
					f.SetValue(dst, Map(f.GetValue(src), map));
				}
			}
		}

		static bool Serialized(Type t)
		{
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
			return t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");
		}

		// References into the copied hierarchy point into the copy; arrays and plain serializable
		// objects are copied; anything else is kept.
		static object Map(object v, Dictionary<object, object> map)
		{
			if (v is null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (map.TryGetValue(v, out var done)) return done;
			if (v is Array a) {
				var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Map(a.GetValue(i), map), i);
				return r;
			}
			var t = v.GetType();
			object copy;
			try { copy = Activator.CreateInstance(t, true); } catch (MissingMethodException) { copy = RuntimeHelpers.GetUninitializedObject(t); }
			map[v] = copy;
			CopyFields(v, copy, t, map);
			return copy;
		}

		static bool IsNull(Object o) => o is null || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		/// <summary>
		/// This stub compares references only, so a destroyed object does not equal null through
		/// Equals; in Unity, Equals treats a destroyed object as null, as the == operator above
		/// does.
		/// </summary>
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().Name + ")";
	}

	public class GameObject : Object
	{
		internal readonly List<Component> comps = new();
		internal bool active = true, inScene = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { go = this };
			comps.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.p is null || transform.p.go.activeInHierarchy);
		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			Engine.Register(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			foreach (var c in comps)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		/// <summary>Self first, then descendants depth-first; active objects only.</summary>
		public T GetComponentInChildren<T>()
		{
			var found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default;
		}

		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found)
		{
			if (!t.go.activeInHierarchy) return;
			foreach (var c in t.go.comps)
				if (c is T x) found.Add(x);
			foreach (var k in t.kids) Collect(k, found);
		}

		/// <summary>Calls the no-argument method of that name on every behaviour that has it.</summary>
		public void SendMessage(string methodName)
		{
			bool any = false;
			foreach (var c in comps.ToArray())
				if (c is MonoBehaviour b) any |= Engine.Send(b, methodName, null);
			if (!any) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		static bool Live(GameObject g) => !g.destroyed && g.inScene && g.activeInHierarchy;

		public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name && Live(g));
		public static GameObject FindWithTag(string tag) => Engine.objects.Find(g => g.tag == tag && Live(g));
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(g => g.tag == tag && Live(g)).ToArray();
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public override string name { get => go.name; set => go.name = value; }

		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
		public void SendMessage(string methodName) => go.SendMessage(methodName);
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so setting it runs no code here, while Unity's enabled property
		/// calls OnEnable or OnDisable when the value changes.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal Action start, update, fixedUpdate, lateUpdate;

		internal bool Live => !destroyed && enabled && go.inScene && go.activeInHierarchy;

		/// <summary>Runs the body at once up to its first yield.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public void StopAllCoroutines()
		{
			foreach (var c in Engine.coroutines)
				if (ReferenceEquals(c.owner, this)) c.done = true;
		}

		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, 0, false);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate, true);
		public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspectorAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditModeAttribute : Attribute { }
}
