/*
 * PlayTurbo shows the renderer and flames and starts a coroutine. The coroutine raises fade from 0
 * to 1 over one second of physics time and sets each child trail's time from trailLength. At the
 * end it hides the renderer and flames and resets fade.
 */
using UnityEngine;
using System.Collections;

public class TurboAnimation : MonoBehaviour {

	TrailRenderer[] trails;
	public AnimationCurve trailLength;
	float fade;
	Renderer render;
	public GameObject[] flames;

	void Start () {
		trails = GetComponentsInChildren<TrailRenderer> ();
		render = GetComponent<Renderer> ();
	}

	IEnumerator PlayTurboInternal(){
	
		bool playing = true;
		while (playing) {

			fade = Mathf.MoveTowards(fade, 1, Time.fixedDeltaTime);
			foreach(TrailRenderer t in trails){
				t.time = trailLength.Evaluate(fade);
			}
			if(fade == 1){
				fade = 0;
				playing = false;
				render.enabled = false;
				foreach(GameObject g in flames){
					g.SetActive(false);
				}
			}

			yield return new WaitForFixedUpdate();
		} 

	}
	
	public void PlayTurbo(){

		render.enabled = true;
		StartCoroutine (PlayTurboInternal ());
		foreach(GameObject g in flames){
			g.SetActive(true);
		}
	}
}
