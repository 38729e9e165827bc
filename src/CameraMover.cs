/*
 * Keeps the camera at a fixed offset from a kart, shifted ahead along the kart's velocity so the
 * view leads its motion.
 */
using UnityEngine;

public class CameraMover : MonoBehaviour
{
	Transform me;
	public Transform target;
	public Vector3 offset;
	KartController kart;
	Rigidbody kartR;
	Vector3 forward;

	void Start ()
	{
		me = transform;
	}

	void LateUpdate ()
	{
		if (!target) {
			return;
		}
		forward =Vector3.Lerp (forward, kartR.velocity * 0.2f, Time.fixedDeltaTime);
		me.position = target.position + offset + forward;
	}

	/// <summary>
	/// Must run before following starts, since LateUpdate reads the kart's Rigidbody that only this
	/// method looks up.
	/// </summary>
	public void SetTarget (Transform _target)
	{
		me = transform;
		target = _target;
		kart = target.GetComponent<KartController> ();
		kartR = target.GetComponent<Rigidbody> ();
		me.position = target.position + offset;
		me.LookAt (target);
	}
}
