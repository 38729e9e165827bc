/*
 * Bobs an arrow around its start position and faces it to the main camera after half a second. It
 * destroys itself one second after the race state begins.
 */
using System;
using UnityEngine;

public class PlayerArrow : MonoBehaviour
{
	private Transform me;

	private float fade;

	private Transform cam;

	private Vector3 initPos;

	private bool turnOff;

	private void Start()
	{
		this.me = base.transform;
		this.initPos = this.me.position;
		this.cam = Camera.main.transform;
		base.Invoke("LateSet", 0.5f);
	}

	public void LateSet()
	{
		this.me.LookAt(this.cam);
		this.me.Rotate(Vector3.forward * 90f);
	}

	private void FixedUpdate()
	{
		this.fade += Time.fixedDeltaTime;
		if (this.fade >= 360f)
		{
			this.fade -= 360f;
		}
		// Fade counts seconds read as degrees, so one bob cycle spans 360 seconds.
		this.me.position = this.initPos + Vector3.up * Mathf.Sin(this.fade * Mathf.Deg2Rad);
		if (TrackController.Instance.state == GameState.RACE && !this.turnOff)
		{
			this.turnOff = true;
			base.Invoke("DeleteMe", 1f);
		}
	}

	public void DeleteMe()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
