// Stand-in for the Unity engine, written for this kart game: the Transform of every game object,
// its local pose and its world pose composed through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component
	{
		internal Transform p;
		internal readonly List<Transform> kids = new();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get => p; set => SetParent(value, true); }
		public void SetParent(Transform parent) => SetParent(parent, true);
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			p?.kids.Remove(this);
			p = parent;
			p?.kids.Add(this);
			if (!worldPositionStays) return;
			position = pos;
			rotation = rot;
			localScale = p is null ? scale : Div(scale, p.lossyScale);
		}

		public Vector3 lossyScale => p is null ? localScale : Vector3.Scale(p.lossyScale, localScale);

		public Vector3 position
		{
			get => p is null ? localPosition : p.position + p.rotation * Vector3.Scale(p.lossyScale, localPosition);
			set => localPosition = p is null ? value : Div(Quaternion.Inverse(p.rotation) * (value - p.position), p.lossyScale);
		}

		public Quaternion rotation
		{
			get => p is null ? localRotation : p.rotation * localRotation;
			set => localRotation = p is null ? value : Quaternion.Inverse(p.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			if (relativeTo == Space.Self) Rotate(eulers);
			else rotation = Quaternion.Euler(eulers) * rotation;
		}

		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d);
		}

		public int childCount => kids.Count;
		public Transform GetChild(int index) => kids[index];

		static Vector3 Div(Vector3 a, Vector3 b) =>
			new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
	}
}
