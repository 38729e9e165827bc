// Stand-in for the Unity engine, written for this kart game: light physics only. Rigidbodies move by
// their velocity (no gravity, no collisions), box triggers send OnTriggerEnter, and rays and spheres
// are tested against oriented boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		/// <summary>Mass 1: adds the force to the velocity, away from the point, less with distance.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 d = transform.position - explosionPosition;
			float dist = d.magnitude;
			if (explosionRadius > 0 && dist > explosionRadius) return;
			float k = explosionRadius > 0 ? 1 - dist / explosionRadius : 1;
			// Unity's default force mode divides the force by mass and applies it over the physics
			// step. Here the whole scaled force is added to the velocity at once.
			velocity += (dist > 0 ? d / dist : Vector3.up) * explosionForce * k;
		}
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		internal abstract Box WorldBox();
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Box WorldBox()
		{
			Quaternion r = transform.rotation;
			Vector3 s = transform.lossyScale;
			return new Box {
				c = transform.position + r * Vector3.Scale(s, center),
				u = new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward },
				h = new[] { Math.Abs(s.x * size.x) / 2, Math.Abs(s.y * size.y) / 2, Math.Abs(s.z * size.z) / 2 },
				radius = Vector3.Scale(s, size).magnitude / 2
			};
		}
	}

	/// <summary>An oriented box in world space: center, unit axes, half extents.</summary>
	sealed class Box
	{
		public Vector3 c;
		public Vector3[] u;
		public float[] h;
		public float radius;	// of the bounding sphere

		float Extent(Vector3 axis) =>
			Math.Abs(Vector3.Dot(u[0], axis)) * h[0] + Math.Abs(Vector3.Dot(u[1], axis)) * h[1] + Math.Abs(Vector3.Dot(u[2], axis)) * h[2];

		bool Apart(Box b, Vector3 d, Vector3 axis) => Math.Abs(Vector3.Dot(d, axis)) > Extent(axis) + b.Extent(axis);

		/// <summary>Separating-axis test; touching counts as overlapping.</summary>
		public bool Overlaps(Box b)
		{
			Vector3 d = b.c - c;
			if (d.magnitude > radius + b.radius + 1e-4f) return false;
			for (int i = 0; i < 3; i++)
				if (Apart(b, d, u[i]) || Apart(b, d, b.u[i])) return false;
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++) {
					Vector3 axis = Vector3.Cross(u[i], b.u[j]);
					if (axis.sqrMagnitude > 1e-6f && Apart(b, d, axis)) return false;
				}
			return true;
		}

		/// <summary>Distance along a unit ray to where it enters the box; a ray starting inside misses.</summary>
		public bool Ray(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
		{
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			Vector3 p = origin - c;
			distance = 0;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++) {
				float e = Vector3.Dot(u[i], p), f = Vector3.Dot(u[i], dir);
				if (Math.Abs(f) < 1e-9f) {
					if (Math.Abs(e) > h[i]) return false;
					continue;
				}
				float t1 = (-h[i] - e) / f, t2 = (h[i] - e) / f;
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > enter) { enter = t1; normal = f > 0 ? -u[i] : u[i]; }
				if (t2 < exit) exit = t2;
				if (enter > exit) return false;
			}
			if (enter < 0) return false;
			distance = enter;
			return true;
		}

		public Vector3 Closest(Vector3 point)
		{
			Vector3 d = point - c, r = c;
			for (int i = 0; i < 3; i++) r += u[i] * Mathf.Clamp(Vector3.Dot(d, u[i]), -h[i], h[i]);
			return r;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public static class Physics
	{
		// Every layer but 2 ("Ignore Raycast"), as the engine's default.
		const int DefaultRaycastLayers = ~4;
		static HashSet<(Rigidbody, Collider)> touching = new(), next = new();
		static readonly List<(Collider, Box)> triggers = new();
		static readonly List<(Rigidbody, Collider)> enters = new();

		static bool Usable(Collider c) => c.enabled && Engine.Found(c);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
			Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);

		/// <summary>Nearest hit on an active, enabled, non-trigger box collider whose layer is in the mask.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude == 0) return false;
			bool hit = false;
			foreach (var c in Engine.colliders) {
				// Triggers are always skipped here. Unity's raycasts hit trigger colliders by
				// default unless queriesHitTriggers is turned off.
				if (c.isTrigger || !Usable(c) || (layerMask & (1 << c.go.layer)) == 0) continue;
				if (c.WorldBox().Ray(origin, dir, out float t, out Vector3 n) && t <= maxDistance) {
					maxDistance = t;
					hit = true;
					hitInfo = new RaycastHit { point = origin + dir * t, normal = n, distance = t, collider = c };
				}
			}
			return hit;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			var found = new List<Collider>();
			foreach (var c in Engine.colliders)
				if (Usable(c) && (c.WorldBox().Closest(position) - position).sqrMagnitude <= radius * radius) found.Add(c);
			return found.ToArray();
		}

		/// <summary>One fixed step: move the rigidbodies, then send OnTriggerEnter for new overlaps.</summary>
		internal static void Simulate()
		{
			foreach (var r in Engine.bodies)
				if (Engine.Found(r)) r.transform.position += r.velocity * Time.fixedDeltaTime;

			triggers.Clear();
			foreach (var c in Engine.colliders)
				if (c.isTrigger && Usable(c)) triggers.Add((c, c.WorldBox()));
			next.Clear();
			enters.Clear();
			foreach (var r in Engine.bodies) {
				if (!Engine.Found(r)) continue;
				foreach (var own in r.go.comps) {
					if (!(own is Collider body) || body.isTrigger || !body.enabled) continue;
					Box box = body.WorldBox();
					foreach (var (t, tbox) in triggers) {
						var pair = (r, t);
						if (next.Contains(pair) || Within(t.transform, r.transform) || !box.Overlaps(tbox)) continue;
						next.Add(pair);
						if (!touching.Contains(pair)) enters.Add(pair);
					}
				}
			}
			(touching, next) = (next, touching);
			// OnTriggerEnter goes only to the scripts on the rigidbody's object. Unity also sends
			// it to the scripts on the trigger's own object, so a trigger object's script gets no
			// message in this stub.
			foreach (var (r, t) in enters)
				foreach (var c in r.go.comps.ToArray())
					if (c is MonoBehaviour b && !b.destroyed) Engine.Send(b, "OnTriggerEnter", t);
		}

		static bool Within(Transform t, Transform root)
		{
			for (; t is not null; t = t.p)
				if (ReferenceEquals(t, root)) return true;
			return false;
		}

		internal static void Clear() { touching.Clear(); next.Clear(); }
	}
}
