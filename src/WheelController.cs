/*
 * Animates one wheel's transform t from values CarPhysics sets. Spin rolls it about local x in
 * degrees per second, and suspension raises it from its rest local position, eased at rate 2 per
 * second.
 */
using System;
using UnityEngine;

[Serializable]
public class WheelController : MonoBehaviour
{
	public Transform t;

	private float spin;

	private Vector3 rotation;

	private Vector3 position;

	private float suspension;

	public virtual void Start()
	{
		rotation = t.localRotation.eulerAngles;
		position = t.localPosition;
	}

	public virtual void FixedUpdate()
	{
		rotation.x += spin * Time.deltaTime;
		// Wrapping keeps the stored angle between 0 and 360.
		if (rotation.x > 360f)
		{
			rotation.x -= 360f;
		}
		if (rotation.x < 0f)
		{
			rotation.x += 360f;
		}
		t.localPosition = Vector3.Lerp(t.localPosition, position + new Vector3(0f, suspension, 0f), Time.deltaTime * 2f);
		Quaternion localRotation = t.localRotation;
		localRotation.eulerAngles = rotation;
		t.localRotation = localRotation;
	}

	public virtual void SetSpin(float spin)
	{
		this.spin = spin;
	}

	public virtual void SetSuspension(float suspension)
	{
		this.suspension = suspension;
	}

	public virtual void Main()
	{
	}
}
