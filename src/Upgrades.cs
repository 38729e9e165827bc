/*
 * Applies upgrades to a KartController, and Start must run first because every setter reads the
 * kart it stores. AI karts get levels near their iaLevel and a random body, while the player's
 * levels come from GameData. Stats rise in steps of upgradeForce, and the tire and kart objects
 * not used are destroyed rather than hidden.
 */
using UnityEngine;

[System.Serializable]
public class Upgrades {

	public GameObject[] pneus1;
	public GameObject[] pneus2;
	public GameObject[] pneus3;
	public GameObject[] pneus4;
	public GameObject[] pneus5;
	public GameObject[] pneus6;
	public GameObject[] karts;

	KartController kart;
	float upgradeForce = .5f;
	
	public void Start(KartController _kart){
		kart = _kart;
		if (kart.IA == true) {
			SetUpgradesRandom ();
		} else {
			SetGearUpgrade (GameData.LoadGearUpgrade ());
			SetMotorUpgrade (GameData.LoadMotorUpgrade ());
			SetTireUpgrade (GameData.LoadTireUpgrade ());
			SetKart (GameData.LoadKart ());
		}
	}
	
	public void SetGearUpgrade(int _lvl){
		// Each gear level adds 1.5 to speed, so level 2 adds 3.
		kart.speed = kart.speed +  _lvl * upgradeForce * 3;
	}
	
	public void SetKart(int _id){
		for (int i = 0; i < karts.Length; i++) {
			if(i == _id){
				karts[i].SetActive(true);
			}else{
				GameObject.Destroy(karts[i]);
			}
		}
	}
	
	public void SetMotorUpgrade(int _lvl){
		// Each motor level adds 0.5 to aceleration.
		kart.aceleration = kart.aceleration + _lvl * upgradeForce;
	}
	
	public void SetTireUpgrade(int _lvl){
		// Level n keeps pneus(n+1) and destroys the first four entries of the other five arrays. A
		// level outside 0 to 5 still changes gripness but destroys nothing.
		kart.gripness = kart.gripness + _lvl * upgradeForce * 3;

		if (_lvl == 0) {
			
			for(int i = 0; i < 4; i++){				
				GameObject.Destroy(pneus2[i]);
				GameObject.Destroy(pneus3[i]);
				GameObject.Destroy(pneus4[i]);
				GameObject.Destroy(pneus5[i]);
				GameObject.Destroy(pneus6[i]);
			}
			
		} else if (_lvl == 1) {
			
			for(int i = 0; i < 4; i++){				
				GameObject.Destroy(pneus1[i]);
				GameObject.Destroy(pneus3[i]);
				GameObject.Destroy(pneus4[i]);
				GameObject.Destroy(pneus5[i]);
				GameObject.Destroy(pneus6[i]);
			}
			
		} else if (_lvl == 2) {

			for(int i = 0; i < 4; i++){				
				GameObject.Destroy(pneus1[i]);
				GameObject.Destroy(pneus2[i]);
				GameObject.Destroy(pneus4[i]);
				GameObject.Destroy(pneus5[i]);
				GameObject.Destroy(pneus6[i]);
			}
			
		} else if (_lvl == 3) {
			
			for(int i = 0; i < 4; i++){				
				GameObject.Destroy(pneus1[i]);
				GameObject.Destroy(pneus2[i]);
				GameObject.Destroy(pneus3[i]);
				GameObject.Destroy(pneus5[i]);
				GameObject.Destroy(pneus6[i]);
			}
			
		} else if (_lvl == 4) {

			for(int i = 0; i < 4; i++){				
				GameObject.Destroy(pneus1[i]);
				GameObject.Destroy(pneus2[i]);
				GameObject.Destroy(pneus3[i]);
				GameObject.Destroy(pneus4[i]);
				GameObject.Destroy(pneus6[i]);
			}
			
		} else if (_lvl == 5) {
			
			for(int i = 0; i < 4; i++){				
				GameObject.Destroy(pneus1[i]);
				GameObject.Destroy(pneus2[i]);
				GameObject.Destroy(pneus3[i]);
				GameObject.Destroy(pneus4[i]);
				GameObject.Destroy(pneus5[i]);
			}
			
		}

	}

	public void SetUpgradesRandom(){
		// Random.Range(-1f, 1f) rounds to -1, 0 or 1, so an iaLevel of 2 gives a level from 1 to
		// 3.
		SetGearUpgrade( (int)kart.iaLevel + Mathf.RoundToInt (Random.Range (-1f, 1f)));
		SetMotorUpgrade ( (int)kart.iaLevel + Mathf.RoundToInt (Random.Range (-1f, 1f)));
		SetTireUpgrade ( (int)kart.iaLevel + Mathf.RoundToInt (Random.Range (-1f, 1f)));
		// The integer Range excludes its upper bound, so the body index runs from 0 to
		// karts.Length minus one.
		SetKart (Random.Range (0, karts.Length));
	}
}
