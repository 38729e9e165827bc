/*
 * Applies a texture to a kart, where the player's kart takes the saved skin index and the others
 * take a random entry of randomTexture. SetSkin picks one of two models by texture height, puts
 * the texture on that model's material and gives that material to each renderer in car.
 */
using UnityEngine;

public class SkinSetter : MonoBehaviour {

	public GameObject modelOverlay;
	public GameObject modelNormal;
	public bool isPlayer;
	public Texture[] randomTexture;
	public Renderer[] car;
	public string txtName;
	public int idTexture;

	void Start () {
		// The 0.1 second delay lets a spawner set isPlayer after Instantiate, before the skin is
		// chosen.
		Invoke ("LateStart", .1f);
	}

	public void LateStart(){
		if (isPlayer) {
			Debug.Log ("è jogador! use a textura:" + GameData.LoadSkinSelect());
			idTexture = GameData.LoadSkinSelect();
			SetSkin (randomTexture [GameData.LoadSkinSelect()]);
		} else {

			if(randomTexture.Length > 0){
				int rng = Random.Range (0, randomTexture.Length);
				if(rng >= randomTexture.Length)
					rng = 0;
				idTexture = rng;
				SetSkin (randomTexture [idTexture]);
			}
		}	
	}

	public void SetSkin(Texture _texture){

		Debug.Log ("Setando skin: " + _texture.name + " no kart: " + gameObject.name);

		// Textures taller than 32 pixels go on modelOverlay and all others on modelNormal, and the
		// model not used is deactivated.
		if (_texture.height > 32) {
			modelNormal.SetActive (false);
			modelOverlay.SetActive (true);
			Renderer render = modelOverlay.GetComponent<Renderer>();
			render.material.mainTexture = _texture;
			foreach (Renderer r in car) {
				r.material = render.material;
			}
		} else {
			modelNormal.SetActive (true);
			modelOverlay.SetActive (false);
			Renderer render = modelNormal.GetComponent<Renderer>();
			render.material.mainTexture = _texture;
			foreach (Renderer r in car) {
				r.material = render.material;
			}
		}
		// Drops the first four characters of the texture name, so a nine-character name yields its
		// last five.
		txtName = _texture.name.Substring (4);
	}

}
