/*
 * Plays a pooled explosion: Explode moves it to the blast point, optionally pushes every rigidbody
 * within the radius, and starts ExplodeInternal, which scales the object by scaleAnim times size
 * over 0.1 s (fade rises 10 per second) and then resets it.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour
{

	Transform me;
	public AnimationCurve scaleAnim;
	float size;
	float fade;

	public bool onUse;
	// Use this for initialization
	void Start ()
	{
		me = transform;
	}

	IEnumerator ExplodeInternal ()
	{
		while (onUse) {
			fade = Mathf.MoveTowards (fade, 1, Time.fixedDeltaTime * 10);
			me.localScale = Vector3.one * scaleAnim.Evaluate (fade) * size;
			if (fade == 1f) {
				fade = 0;
				onUse = false;
				me.localPosition = Vector3.zero;
			}
			yield return new WaitForFixedUpdate ();
		}
	}

	public void Explode (bool _push, float _force, float _size, Vector3 _pos)
	{
		me.position = _pos;
		size = _size;
		if (_push == true) {
			// The same value is both the search radius and the force falloff radius.
			Collider[] cols = Physics.OverlapSphere (me.position, _size);
			foreach (var col in cols) {
				Rigidbody rig = col.GetComponent<Rigidbody> ();
				if (rig != null) {
					rig.AddExplosionForce (_force, me.position, size);

					KartController k = rig.GetComponent<KartController> ();
					// Only a kart in range spins; other rigidbodies are just pushed.
					if (k != null)
						k.MissileHit ();
				}
			}
		}
		onUse = true;
		StartCoroutine (ExplodeInternal ());
	}
}
