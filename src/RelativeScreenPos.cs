/*
 * Places this object at the world point under a screen position given as fractions of screen width
 * and height, measured from one of nine anchors chosen by align. Initialize picks the camera and
 * may place the object once. SetPos converts the screen point through that camera. With constant
 * set, FixedUpdate repeats the placement each physics step.
 */
using UnityEngine;

public class RelativeScreenPos : MonoBehaviour {

	public Alinhamento align;
	private Transform eu;
	private Vector3 posTela;
	public Camera cam;
	public bool autoDestroy = false;
	/// <summary>
	/// Guards Initialize so that Start and any earlier SetPos call run the setup only once.
	/// </summary>
	private bool initialized = false;

	public float x;
	public float y;
	public float distance;
	public bool constant = true;
	public bool autoSet = true;

	public void Start() {
		Initialize ();
	}

	private void Initialize(){

		if (initialized)
			return;
		initialized = true;

		eu = transform;

		// Camera lookup order is the camera assigned in the Inspector, then a camera on the object
		// tagged CameraHUD, then Camera.main.
		if (!cam) {
			GameObject hud = GameObject.FindWithTag ("CameraHUD");
			if (hud)
				cam = hud.GetComponent<Camera>();
		}

		if (!cam) {
			cam = Camera.main;
		}

		if (autoSet) {
			SetPos();
		}

		// Destroy(this) removes only this component, so the object stays where SetPos left it.
		if (autoDestroy) {
			Destroy (this);
		}
	}

	public void FixedUpdate () {
		if (constant) {
			SetPos();
		}
	}

	public void SetPos(){

		Initialize ();

		// Example: with a width of 800 and x of 0.1, this gives 80 pixels, and under MeioCentral
		// the anchor adds 400, so the screen x is 480.
		float _x = Screen.width  * x;//Aqui defini a base como a largura da tela, e multiplicado pela razao de x e y :X%Y%
		float _y = Screen.height * y;//Aqui defini a base como a altura da tela, e multiplicado pela razao de x e y :X%Y%
		
		switch(align){
			
		case Alinhamento.InferiorEsquerdo:
			// distance is the z passed to ScreenToWorldPoint, the depth in front of cam in world
			// units. Each case adds zero, half or the full screen width and height as its anchor
			// offset.
			posTela = cam.ScreenToWorldPoint(new Vector3( _x , _y , distance));
			eu.position = posTela;
			break;
			
		case Alinhamento.InferiorCentral:
			posTela = cam.ScreenToWorldPoint(new Vector3( _x + (Screen.width*.5f) , _y , distance));
			eu.position = posTela;
			break;
			
		case Alinhamento.InferiorDireito:
			posTela = cam.ScreenToWorldPoint(new Vector3( _x + Screen.width , _y , distance));
			eu.position = posTela;
			break;
			
		case Alinhamento.MeioEsquerdo:
			posTela = cam.ScreenToWorldPoint(new Vector3( _x , _y + (Screen.height*.5f) , distance));
			eu.position = posTela;
			break;
			
		case Alinhamento.MeioCentral:
			posTela = cam.ScreenToWorldPoint(new Vector3( _x + (Screen.width*.5f) , _y + (Screen.height*.5f) , distance));
			eu.position = posTela;
			break;
			
		case Alinhamento.MeioDireito:
			posTela = cam.ScreenToWorldPoint(new Vector3( _x + Screen.width , _y + (Screen.height*.5f) , distance));
			eu.position = posTela;
			break;
			
		case Alinhamento.SuperiorEsquerdo:
			posTela = cam.ScreenToWorldPoint(new Vector3( _x , _y + Screen.height , distance));
			eu.position = posTela;
			break;
			
		case Alinhamento.SuperiorCentral:
			posTela = cam.ScreenToWorldPoint(new Vector3( _x + (Screen.width*.5f) , _y + Screen.height , distance));
			eu.position = posTela;
			break;
			
		case Alinhamento.SuperiorDireito:
			posTela = cam.ScreenToWorldPoint(new Vector3( _x + Screen.width , _y + Screen.height , distance));
			eu.position = posTela;
			break;
		}
	}
}
