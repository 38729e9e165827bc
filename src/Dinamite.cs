/*
 * Runs one pooled dynamite drop: DropDinamite places and arms it, Detonation burns a half-second
 * fuse at 2 units per second and then triggers a pushing explosion through ObjectPool, and Shiner
 * blinks between two materials faster as the fuse shortens. Both coroutines loop on onUse, so
 * clearing it at detonation ends both.
 */
using UnityEngine;
using System.Collections;

public class Dinamite : MonoBehaviour
{
	Transform me;
	public Material normal;
	public Material shine;

	float fade;
	public bool onUse;

	Renderer r;

	public AudioClip[] sounds;

	AudioSource normalSound;
	// Use this for initialization
	void Start ()
	{
		r = GetComponent<Renderer> ();
		me = transform;

		normalSound = gameObject.AddComponent<AudioSource> ();
	}

	IEnumerator Detonation ()
	{
		normalSound.PlayOneShot (sounds [0], .5f);
		while (onUse) {
			fade = Mathf.MoveTowards (fade, 1, Time.fixedDeltaTime * 2);
			if (fade == 1f) {
				normalSound.PlayOneShot (sounds [1], .5f);
				ObjectPool.Instance.Explode (true, 20f, 4f, me.position);
				onUse = false;
				fade = 0;
				me.localPosition = Vector3.zero;
			}
			yield return new WaitForFixedUpdate ();
		}
		
	}

	IEnumerator Shiner ()
	{
		bool shiner = true;
		while (onUse) {
			if (shiner == true) {
				r.material = shine;
				shiner = false;
			} else {
				r.material = normal;
				shiner = true;
			}
			// The blink interval shrinks with the fuse: 0.1 s at the start, 0.05 s halfway.
			yield return new WaitForSeconds ((1f - fade) * 0.1f);
		}
	}

	public void DropDinamite (Vector3 _startPos)
	{
		me.position = _startPos;
		r.material = normal;
		onUse = true;
		me.rotation = Quaternion.Euler (0, Random.Range (0, 360), 0);

		StartCoroutine (Detonation ());
		StartCoroutine (Shiner ());
	}
}
