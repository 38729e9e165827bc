/*
 * Puts an oil decal on the ground at a given point, then scales it over time along an animation
 * curve. SplatSomeOil places it and starts Execute, which runs each physics step until the fade
 * completes.
 */
using System;
using System.Collections;
using UnityEngine;

public class OilSplat : MonoBehaviour
{
	private Transform me;

	private float fade;

	public bool onUse;

	public AnimationCurve oilFader;

	public LayerMask groundLayer;

	private void Start()
	{
		this.me = base.transform;
	}

	private IEnumerator Execute()
	{
		while (this.onUse)
		{
			// Moves 0.2 per second, so a fade from zero lasts five seconds.
			this.fade = Mathf.MoveTowards(this.fade, 1f, Time.fixedDeltaTime * 0.2f);
			this.me.localScale = Vector3.one * this.oilFader.Evaluate(this.fade);
			if (this.fade == 1f)
			{
				this.fade = 0f;
				this.onUse = false;
				this.me.localPosition = Vector3.zero;
			}
			yield return new WaitForFixedUpdate();
		}
	}

	public void SplatSomeOil(Vector3 _newPos)
	{
		this.onUse = true;
		RaycastHit hit;
		// Casts from one unit above the point, down up to five units; without ground, the decal
		// sits 0.2 below the point.
		if (Physics.Raycast(_newPos + Vector3.up, Vector3.down, out hit, 5f, this.groundLayer))
		{
			this.me.position = hit.point + Vector3.up * 0.1f;
			this.me.Rotate(Vector3.up * UnityEngine.Random.Range(0, 360), Space.World);
		}
		else
		{
			this.me.position = _newPos + Vector3.down * 0.2f;
			this.me.Rotate(Vector3.up * UnityEngine.Random.Range(0, 360), Space.World);
		}
		base.StartCoroutine(this.Execute());
	}
}
