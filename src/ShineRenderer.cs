/*
 * Blinks the renderer forever, toggling it every 0.2 seconds from Start and hiding it first
 * because ativo starts true.
 */
using UnityEngine;
using System.Collections;

public class ShineRenderer : MonoBehaviour {

	Renderer render;
	bool ativo = true;

	void Start () {
		render = GetComponent<Renderer> ();
		StartCoroutine (Shine ());
	}

	IEnumerator Shine(){
		
		while (true) {
			if(ativo){
				ativo=false;
				render.enabled = false;
			}else{
				ativo = true;
				render.enabled = true;
			}
			
			yield return new WaitForSeconds(.2f);
		}
	}
	
}
