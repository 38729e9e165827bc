/*
 * Runs a race. Start spawns a kart at each object tagged KartPos, with the first one as the
 * player, registers every KartController in karts and plays one of three stage tracks at random.
 * FixedUpdate moves through WAIT, COUNTDOWN and RACE, and during RACE it keeps kartsPosition
 * sorted. Karts report progress through SetMyCarNewPoint and SetMyCarPosition using their carID,
 * which is their index in karts, and the Get methods read places and laps from that shared state.
 */
using System;
using UnityEngine;

public class TrackController : MonoBehaviour {

	public GameState state;
	public int iLevel;
	TrackPoint[] track;
	public int totalTrackPoints;
	public KartInfo[] karts;
	float timer;
	public int[] kartsPosition;
	public GameObject guiCamera;
	public GameObject guiRace;
	public IALevel difficulty;
	bool allEnded;

	private static TrackController instance;
	/// <summary>
	/// Looks the controller up in the scene on first use and caches it.
	/// </summary>
	public static TrackController Instance
 	{
     	get 
     	{
         	if (instance == null)
             	instance = FindObjectOfType<TrackController>();
        	return instance;
     	}
 	}

	void Start () {
		
		track = FindObjectsOfType<TrackPoint>();
		
		countDown = GameObject.Find ("(CountDown)").GetComponent<TextMesh> ();
		kartPositionsObjects = GameObject.FindGameObjectsWithTag("KartPos");

		for(int i = 0; i < kartPositionsObjects.Length; i++){
			GameObject newKart = Instantiate (kartPrefab, kartPositionsObjects[i].transform.position, kartPositionsObjects[i].transform.rotation) as GameObject;
			KartController ctrl = newKart.GetComponent<KartController>();
			newKart.transform.SetParent(transform);

			// The first spawn point gets the player: the camera follows it, it is not AI, and its
			// SkinSetter loads the saved skin. The other karts lose their PlayerArrow and drive as
			// AI at difficulty.
			if (i == 0) {

				CameraMover cm = FindObjectOfType<CameraMover>();
				cm.SetTarget(ctrl.transform);
				ctrl.IA = false;
				SkinSetter skin = newKart.GetComponent<SkinSetter>();
				skin.isPlayer = true;

			} else {

				PlayerArrow arrow = newKart.GetComponentInChildren<PlayerArrow>();
				arrow.DeleteMe();
				ctrl.IA = true;
				ctrl.iaLevel = difficulty;
			}
		}

		KartController[] k = FindObjectsOfType<KartController>();
		karts = new KartInfo[k.Length];
		// overallPosition counts the track points still to pass over three laps, so with 10 points
		// each kart starts at 30.
		totalTrackPoints = track.Length * 3;
		for (int i = 0; i < karts.Length; i++) {
			
			karts[i] = new KartInfo();
			karts[i].kart = k[i];
			karts[i].overallPosition = totalTrackPoints;
			k[i].carID = i;
		}
		
		// kartsPosition lists indices into karts in race order, with first place at index 0.
		kartsPosition = new int[karts.Length];
		for (int i = 0; i < kartsPosition.Length; i++) {
			kartsPosition[i] = i;
		}

		int rng = UnityEngine.Random.Range (0, 3);
		if (rng == 3)
			rng = 0;
		if (rng == 0) {
			AudioController.Instance.PlayMusic ("Stage1");
		} else if (rng == 1) {
			AudioController.Instance.PlayMusic ("Stage2");
		} else {
			AudioController.Instance.PlayMusic ("Stage3");
		}
	}

	GameObject[] kartPositionsObjects;
	public GameObject kartPrefab;

	TextMesh countDown;
	[HideInInspector]
	public bool tutorial;

	void FixedUpdate () {
		switch (state) {
			case GameState.WAIT:
			// While tutorial is set the race holds in WAIT, and TutorialController clears the
			// flag.
			if(!tutorial){
				timer = Mathf.MoveTowards(timer, 1f, Time.fixedDeltaTime);
				if(timer == 1f){
					state = GameState.COUNTDOWN;
					// Four seconds of countdown show 3 while the timer is above 3, then 2 and 1,
					// and GO! for the final second.
					timer = 4f;
				}
			}
			break;
			case GameState.COUNTDOWN:
			timer = Mathf.MoveTowards(timer, 0f, Time.fixedDeltaTime);
			if(timer > 3f){
				countDown.text = "3";
			}else if(timer > 2f){
				countDown.text = "2";
			}else if(timer > 1f){
				countDown.text = "1";
			}else{
				countDown.text = "GO!";
			}
			if(timer == 0f){
				countDown.text = string.Empty;
				state = GameState.RACE;
				guiRace.SetActive(true);
			}
			break;
			case GameState.RACE:

			SortPlayers();
			break;

			case GameState.END:
			break;
			case GameState.PAUSE:
			break;
		}
	}

	public void HideInterface(){
		guiRace.SetActive (false);
	}

	public void SortPlayers(){

		//Sort Position:
		bool swapped = true;
		while (swapped) {
			swapped = false;
	 		for (int i = 0; i < kartsPosition.Length - 1; i++) {
				if(karts[kartsPosition[i]].overallPosition > karts[kartsPosition[i + 1]].overallPosition){
					swapped = true;
					int auxStore = kartsPosition[i];
					kartsPosition[i] = kartsPosition[i + 1];
					kartsPosition[i + 1] = auxStore;
				}else if(karts[kartsPosition[i]].overallPosition == karts[kartsPosition[i + 1]].overallPosition //Caso estejam empatados na distancia pro próximo ponto, joga o que estiver na frente pra cima
				         && karts[kartsPosition[i]].position > karts[kartsPosition[i + 1]].position){
					swapped = true;
					int auxStore = kartsPosition[i];
					kartsPosition[i] = kartsPosition[i + 1];
					kartsPosition[i + 1] = auxStore;
				}
			}
		}
	}

	public void SetMyCarNewPoint(int _id, TrackPoint _t){
		karts [_id].currentPoint = _t;
		// Reaching -1 finishes the kart. A finishing player kart is handed to AI and the race GUI
		// is hidden.
		karts [_id].overallPosition -= 1;
		if (karts [_id].overallPosition == -1) {
			if (karts [_id].player) {
				karts [_id].kart.TransformIntoIA ();
				guiRace.SetActive(false);
			} 
			karts [_id].kart.SetEnd ();
		}
	}

	public void SetEndGame(){
		UIManager.instance.showUIEndLevel ();
		state = GameState.END;
	}

	public void SetMyCarPosition(int _id, float _p){
		karts [_id].position = _p;
	}

	public Transform ReturnNextTarget(int _owner){
		int nextTarget = 0;
		// Returns the kart one place ahead of _owner. The leader, or an owner missing from the
		// list, wraps around to the last-placed kart.
		for (int i = 0; i < kartsPosition.Length; i++) {
			if(kartsPosition[i] == _owner){
				nextTarget = i;
				break;
			}
		}
		nextTarget--;
		if (nextTarget < 0) {
			nextTarget = kartsPosition.Length -1;
		}

		return karts [kartsPosition [nextTarget]].kart.transform;
	
	}

	public int GetMyPlace(int _carID){

		// Places are 1-based, and an id that is not found reports 1.
		for(int i = 0; i < kartsPosition.Length; i++){
			if(kartsPosition[i] == _carID){
				return i + 1;
			}
		}
		return 1;
	}

	public int GetPlayerPlace(){
		for(int i = 0; i < kartsPosition.Length; i++){
			if(karts[kartsPosition[i]].player)
				return i + 1;
		}
		return 1;
	}

	public int GetMyLap(int _carID){
		for(int i = 0; i < karts.Length; i++){
			if(karts[i].kart.carID == _carID){
				// With 30 points in total, 20 or more left is lap 1, 10 to 19 left is lap 2, and
				// fewer is lap 3.
				if(karts[i].overallPosition >= totalTrackPoints / 3 * 2)
					return 1;
				if(karts[i].overallPosition >= totalTrackPoints / 3)
					return 2;
				return 3;
			}
		}
		return 1;
	}
	
	public void SetPlayer(int _carID){
		for(int i = 0; i < karts.Length; i++){
			if(karts[i].kart.carID == _carID){
				karts[i].player = true;
			}
		}
	}
}


[System.Serializable]
public class KartInfo{
	public bool player;
	public KartController kart;
	public int overallPosition;
	public float position;
	public TrackPoint currentPoint;
}
