/*
 * Shows the tutos panels only once, because a saved Tutorial key makes it hide them and remove
 * itself. Otherwise it saves the key and holds the race in WAIT.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {

	TrackController trackC;
	public GameObject[] tutos;
	int index = 0;
	float fade;

	void Start () {

		trackC = FindObjectOfType<TrackController> ();

		if (PlayerPrefs.HasKey ("Tutorial")) {
			for (int i = 0; i < tutos.Length; i++) {
				tutos [i].SetActive (false);
			}
			Destroy (gameObject);
		} else {
			PlayerPrefs.SetInt ("Tutorial", 1);
			trackC.tutorial = true;
		}
	}

	void Update () {

		fade = Mathf.MoveTowards (fade, 1, Time.deltaTime);

		// fade refills over one second, so clicks count only when at least a second apart. A click
		// on the last panel releases the race.
		if (Input.GetMouseButtonDown (0) && fade == 1) {
			fade = 0;
			if (index < tutos.Length - 1) {
				
				tutos [index].SetActive (false);
				index++;
				tutos [index].SetActive (true);

			} else {
				trackC.tutorial = false;
				Destroy (gameObject);
			}
		}
	}
}
