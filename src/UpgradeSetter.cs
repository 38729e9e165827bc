/*
 * Shows the saved kart and tire level on this object by activating one child and deactivating the
 * rest. Unlike Upgrades, it only hides objects and never destroys them.
 */
using UnityEngine;

public class UpgradeSetter : MonoBehaviour {

	public GameObject[] karts;
	public GameObject[] pneus1;
	public GameObject[] pneus2;
	public GameObject[] pneus3;
	public GameObject[] pneus4;
	public GameObject[] pneus5;
	public GameObject[] pneus6;

	// Use this for initialization
	void Start () {
		SetKart (GameData.LoadKart ());
		SetTireUpgrade (GameData.LoadTireUpgrade ());
	}
	
	/// <summary>
	/// Only index _id stays active, and an id outside the array hides every kart.
	/// </summary>
	public void SetKart(int _id){
		for (int i = 0; i < karts.Length; i++) {
			if(i == _id){
				karts[i].SetActive(true);
			}else{
				karts[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Level n activates the first four entries of pneus(n+1), for example level 2 shows pneus3,
	/// and deactivates those entries in the other five arrays. Each array therefore needs at least
	/// four entries. A level outside 0 to 5 leaves everything unchanged.
	/// </summary>
	public void SetTireUpgrade(int _lvl){
		if (_lvl == 0) {

			for(int i = 0; i < 4; i++){				
				pneus1[i].SetActive(true);
				pneus2[i].SetActive(false);
				pneus3[i].SetActive(false);
				pneus4[i].SetActive(false);
				pneus5[i].SetActive(false);
				pneus6[i].SetActive(false);			
			}

		} else if (_lvl == 1) {

			for(int i = 0; i < 4; i++){				
				pneus1[i].SetActive(false);
				pneus2[i].SetActive(true);
				pneus3[i].SetActive(false);
				pneus4[i].SetActive(false);
				pneus5[i].SetActive(false);
				pneus6[i].SetActive(false);			
			}
			
		} else if (_lvl == 2) {

			for(int i = 0; i < 4; i++){				
				pneus1[i].SetActive(false);
				pneus2[i].SetActive(false);
				pneus3[i].SetActive(true);
				pneus4[i].SetActive(false);
				pneus5[i].SetActive(false);
				pneus6[i].SetActive(false);			
			}
			
		} else if (_lvl == 3) {

			for(int i = 0; i < 4; i++){				
				pneus1[i].SetActive(false);
				pneus2[i].SetActive(false);
				pneus3[i].SetActive(false);
				pneus4[i].SetActive(true);
				pneus5[i].SetActive(false);
				pneus6[i].SetActive(false);			
			}
			
		} else if (_lvl == 4) {

			for(int i = 0; i < 4; i++){				
				pneus1[i].SetActive(false);
				pneus2[i].SetActive(false);
				pneus3[i].SetActive(false);
				pneus4[i].SetActive(false);
				pneus5[i].SetActive(true);
				pneus6[i].SetActive(false);			
			}
			
		} else if (_lvl == 5) {

			for(int i = 0; i < 4; i++){				
				pneus1[i].SetActive(false);
				pneus2[i].SetActive(false);
				pneus3[i].SetActive(false);
				pneus4[i].SetActive(false);
				pneus5[i].SetActive(false);
				pneus6[i].SetActive(true);			
			}
			
		}
	}

}
