/*
 * Acts as a node in a directed graph of track points and caches the distance to each following
 * node. RenameStart and SetPrevious recurse through next, numbering nodes by step and giving each
 * a single previous link, stopping at the node named as point zero.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class TrackPoint : MonoBehaviour
{
	public int id = -1;

	public float bestPlace;

	private Transform me;

	public TrackPoint[] next;

	public TrackPoint[] previous;

	public float[] nextDistances;

	private BoxCollider col;

	public bool renameAll;

	public bool autoSetPrevious;

	private void Start()
	{
		this.me = base.transform;
		this.col = base.GetComponent<BoxCollider>();
		this.nextDistances = new float[this.next.Length];
		for (int i = 0; i < this.next.Length; i++)
		{
			// Distances start from the point shifted bestPlace along its right axis.
			this.nextDistances[i] = Vector3.Distance(this.me.position + this.me.right * this.bestPlace, this.next[i].transform.position);
		}
	}

	public TrackPoint[] Nexts()
	{
		return this.next;
	}

	public int ReturnRandomNextID()
	{
		// Integer Range excludes its maximum, giving 0 to Length-1, and 0 for an empty array.
		int nextID = UnityEngine.Random.Range(0, this.next.Length);
		if (nextID >= this.next.Length)
		{
			nextID = 0;
		}
		return nextID;
	}

	public void RenameMe(int _ID)
	{
		// Returning here ends the recursion when the track loops back to the start.
		if (base.gameObject.name == "TrackPoint [0]")
		{
			return;
		}
		this.id = _ID;
		base.gameObject.name = "TrackPoint [" + _ID + "]";
		foreach (TrackPoint trackPoint in this.next)
		{
			trackPoint.RenameMe(_ID + 1);
		}
	}

	public void RenameStart(int _ID)
	{
		this.id = _ID;
		base.gameObject.name = "TrackPoint [" + _ID + "]";
		foreach (TrackPoint trackPoint in this.next)
		{
			trackPoint.RenameMe(_ID + 1);
		}
	}

	public void SetPrevious(TrackPoint _previous)
	{
		if (base.gameObject.name == "TrackPoint [0]")
		{
			return;
		}
		this.previous = new TrackPoint[1];
		this.previous[0] = _previous;
		foreach (TrackPoint trackPoint in this.next)
		{
			trackPoint.SetPrevious(this);
		}
	}

	public int GetPointID()
	{
		return this.id;
	}
}
