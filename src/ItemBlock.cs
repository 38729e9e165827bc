/*
 * Animates an item box: it spins at 120 degrees per second, shows one random entry of colors each
 * second, and on GotItem runs GotFader, which raises and rescales the block by its curves and then
 * lowers it back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemBlock : MonoBehaviour
{
	Transform me;

	public GameObject[] colors;

	public bool got;
	float gotFade;
	Vector3 firstPos;

	public AnimationCurve scaleAnim;
	public AnimationCurve moveAnim;
	// Use this for initialization
	void Start ()
	{
		me = transform;
		firstPos = me.position;

		InvokeRepeating ("ChangeColor", 1f, 1f);
	}

	void FixedUpdate ()
	{
		me.Rotate (Vector3.up * 120 * Time.fixedDeltaTime);
	}

	IEnumerator GotFader ()
	{
		bool work = true;
		// Runs until the return pass has brought gotFade back to zero.
		while (work) {
			if (got == true) {
				gotFade = Mathf.MoveTowards (gotFade, 1, Time.fixedDeltaTime * 2);
				me.position = Vector3.Lerp (firstPos, firstPos + Vector3.up * 3, moveAnim.Evaluate (gotFade));
				me.localScale = Vector3.one * scaleAnim.Evaluate (gotFade);
				if (gotFade == 1f) {
					got = false;
					// The return pass starts at 25 and drops 5 per second, so the block takes five
					// seconds to come back before the loop ends.
					gotFade = 25;
				}
			} else if (gotFade > 0) {
				gotFade = Mathf.MoveTowards (gotFade, 0, Time.fixedDeltaTime * 5);
				me.position = Vector3.Lerp (firstPos, firstPos + Vector3.up * 3, moveAnim.Evaluate (gotFade));
				me.localScale = Vector3.one * scaleAnim.Evaluate (gotFade);
			} else {
				work = false;
			}
			yield return new WaitForFixedUpdate ();
		}
	}

	public void GotItem ()
	{
		got = true;
		gotFade = 0;
		StartCoroutine (GotFader ());
	}


	void ChangeColor ()
	{
		int rand = Random.Range (0, colors.Length);
		if (rand >= colors.Length) {
			rand = 0;
		}

		foreach (var item in colors) {
			item.SetActive (false);
		}
		colors [rand].SetActive (true);
	}

}
