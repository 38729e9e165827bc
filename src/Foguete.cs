/*
 * Steers a pooled homing rocket at the kart TrackController picks for the owner. FireAtNext aims
 * it at the track point after the nearest one, sets a 10 s fuel timer and starts GoAfterIt, which
 * flies along the track points while the target is more than 8 units away and homes straight in
 * when closer, hitting below 3 units. A hit or OutOfFuel parks the rocket at y = -50 and clears
 * onUse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Foguete : MonoBehaviour
{
	Transform me;
	Transform target;
	KartController targetK;

	Transform nextPoint;
	TrackPoint nextTrack;

	bool wasFollowing;

	public bool onUse;

	public AudioClip[] sounds;

	AudioSource normalSound;

	// Use this for initialization
	void Start ()
	{
		me = transform;
		normalSound = gameObject.AddComponent<AudioSource> ();
	}

	IEnumerator GoAfterIt ()
	{
		bool chasing = true;
		float distance = 9999;

		normalSound.PlayOneShot (sounds [0], .5f);

		Vector3 dir;
		while (chasing) {
			distance = Vector3.Distance (me.position, target.position + Vector3.up);

			// Far from the target it flies faster (target speed + 10) and turns harder (200
			// degrees per second) along the track; re-finding the closest point after a direct
			// chase puts it back on the course.
			if (distance > 8) {
				if (wasFollowing == true) {
					wasFollowing = false;
					nextPoint = FindClosestTrackPoint ();
					nextTrack = nextPoint.GetComponent<TrackPoint> ();
				}
				dir = nextPoint.position + Vector3.up - me.position;
				me.position += me.forward * (targetK.moveMag + 10) * Time.fixedDeltaTime;
				me.rotation = Quaternion.RotateTowards (me.rotation, Quaternion.LookRotation (dir), Time.fixedDeltaTime * 200);

				if (Vector3.Distance (me.position, nextPoint.position + Vector3.up) < 2) {
					// Only the first successor of each track point is followed.
					nextTrack = nextTrack.next [0];
					nextPoint = nextTrack.transform;
				}
			} else {
				if (distance < 3) {
					target.SendMessage ("MissileHit");
					normalSound.PlayOneShot (sounds [1], .5f);
					me.position = new Vector3 (0, -50, 0);
					chasing = false;
					onUse = false;
					CancelInvoke ("OutOfFuel");
				} else {
					wasFollowing = true;
					dir = target.position + Vector3.up - me.position;
					// Close in it runs just 2 faster than the target and turns at 80 degrees per
					// second.
					me.position += me.forward * (targetK.moveMag + 2) * Time.fixedDeltaTime;
					me.rotation = Quaternion.RotateTowards (me.rotation, Quaternion.LookRotation (dir), Time.fixedDeltaTime * 80);
				}
			}
			yield return new WaitForFixedUpdate ();
		}
	}

	public void FireAtNext (int _owner, Vector3 _pos)
	{
		onUse = true;
		// Stops a chase still running from an earlier use, so a reused rocket runs one coroutine.
		StopAllCoroutines ();
		me.position = _pos;
		target = TrackController.Instance.ReturnNextTarget (_owner);
		targetK = target.GetComponent<KartController> ();

		nextPoint = FindClosestTrackPoint ();
		nextTrack = nextPoint.GetComponent<TrackPoint> ();

		me.rotation = Quaternion.LookRotation (nextPoint.position + Vector3.up - me.position);

		// Explodes harmlessly after 10 seconds if it has not hit; set before the chase, whose first step may hit.
		Invoke ("OutOfFuel", 10f);
		StartCoroutine (GoAfterIt ());
	}

	void FireTest ()
	{
		FireAtNext (0, TrackController.Instance.karts [0].kart.transform.position);
	}

	void OutOfFuel ()
	{
		ObjectPool.Instance.Explode (false, 0f, 1, me.position);
		normalSound.PlayOneShot (sounds [1], .5f);
		me.position = new Vector3 (0, -50, 0);
		onUse = false;
		StopAllCoroutines ();
	}

	/// <summary>
	/// Returns the successor of the nearest TrackPoint so the rocket heads forward along the
	/// course; a TrackPoint must exist within 9999 units.
	/// </summary>
	Transform FindClosestTrackPoint ()
	{
		TrackPoint[] all = FindObjectsOfType<TrackPoint> ();
		float dist = 9999f;
		float newDist = 0;
		Transform nearest = null;
		foreach (var todo in all) {
			newDist = Vector3.Distance (me.position, todo.transform.position);
			if (newDist < dist) {
				dist = newDist;
				nearest = todo.transform;
			}
		}
		TrackPoint next = nearest.GetComponent<TrackPoint> ();
		return next.next [0].transform;
	}
}
