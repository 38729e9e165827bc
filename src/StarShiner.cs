/*
 * Flashes a set of renderers by swapping their materials between shine and their own on each
 * physics step while Shine runs. Initialize caches their own materials one second after Start.
 * StopShine and the restoring step both read that cache. StopAllCoroutines ends every Execute
 * loop, even if Shine was called more than once.
 */
using UnityEngine;
using System.Collections;

public class StarShiner : MonoBehaviour {

	public Renderer[] renders;
	Material[] materials;
	public Material shine;
	bool shined;

	void Start () {
		Invoke ("Initialize", 1f);
	}

	void Initialize(){
		materials = new Material[renders.Length];
		for (int i = 0; i < renders.Length; i++) {
			materials[i] = renders[i].material;
		}
	}

	IEnumerator Execute(){

		while (true) {
			if (shined) {
				shined = false;
				for (int i = 0; i < renders.Length; i++) {
					renders [i].material = materials [i];
				}
			} else {
				shined = true;
				for (int i = 0; i < renders.Length; i++) {
					renders [i].material = shine;
				}
			}

			yield return new WaitForFixedUpdate ();
		}
	}
	
	public void Shine(){
		StartCoroutine (Execute ()); 
	}

	public void StopShine(){
		StopAllCoroutines ();
		ResetMaterials ();
	}

	void ResetMaterials(){
		for (int i = 0; i < renders.Length; i++) {
			renders [i].material = materials [i];
		}
	}
}
