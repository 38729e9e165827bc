/*
 * Tilts the car body toward the ground under it each frame and adds a short roll when sideways
 * drift changes. CarPhysics supplies the drift through SetSideSpeedModifier, while Update raycasts
 * down, keeps the last hit normal and slerps the body toward it.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CarModelTransform : MonoBehaviour
{
	public float altura = 1f;

	public float adaptiveSpeed = 5f;

	private Vector3 dir2;

	private Vector3 dir;

	private Vector3 point;

	public Transform carro;

	private Vector3 speedSideModifier = Vector3.zero;

	private Vector3 lastSpeed;

	private Quaternion rotation;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		RaycastHit hit = default(RaycastHit);
		if (Physics.Raycast(base.transform.position, Vector3.down, out hit, altura))
		{
			dir2 = hit.normal;
		}
		// The surface normal is used as forward and the reversed parent forward as up, so the
		// body's local z points along the normal.
		rotation = Quaternion.LookRotation(dir2, -base.transform.forward);
		carro.rotation = Quaternion.Slerp(carro.rotation, rotation, Time.deltaTime * adaptiveSpeed);
		lastSpeed = Vector3.Lerp(lastSpeed, speedSideModifier, Time.deltaTime * 5f);
		// Tilt is how far the smoothed drift lags the current drift, so steady drift gives no roll
		// and only changes in drift produce one.
		Vector3 tilt = speedSideModifier - lastSpeed;
		carro.Rotate(tilt * Time.deltaTime * 500f, Space.World);
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.DrawLine(point + base.transform.position, rotation * base.transform.up + base.transform.position + point);
	}

	public virtual void SetWheelNormalMedia(Vector3 normal)
	{
		dir = normal;
	}

	public virtual void SetSideSpeedModifier(Vector3 speed)
	{
		// Swapping the components turns horizontal drift into a perpendicular rotation axis, e.g.
		// drift (1,0,0) gives axis (0,0,-1).
		speedSideModifier.x = -speed.z;
		speedSideModifier.z = speed.x;
	}

	public virtual void Main()
	{
	}
}
