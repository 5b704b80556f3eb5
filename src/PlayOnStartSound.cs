/*
 * At scene start, plays one of three start sounds for each car slot whose first child holds a
 * player-controlled Car. The sound is picked by carID: 0, 2 or 3 use startSounds[0], 1, 5 or 11
 * use startSounds[1], and any other id uses startSounds[2].
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayOnStartSound : MonoBehaviour {

	public List<AudioSource> startSounds;

	public SelectCar sc;

	// Use this for initialization
	void Start () {
		for(int i = 0;i<sc.cars.Length;i++){
			// Slots without a Car anywhere below them are skipped before GetChild(0) is used.
			if(sc.cars[i].GetComponentInChildren<Car>() != null){
				if(sc.cars[i].GetChild(0).GetComponentInChildren<Car>().isAi == false){
					if(sc.cars[i].GetChild(0).GetComponentInChildren<Car>().carID == 0 ||
						sc.cars[i].GetChild(0).GetComponentInChildren<Car>().carID == 2 ||
						sc.cars[i].GetChild(0).GetComponentInChildren<Car>().carID == 3){
						startSounds[0].Play ();
					}
					else if(sc.cars[i].GetChild(0).GetComponentInChildren<Car>().carID == 1 ||
						sc.cars[i].GetChild(0).GetComponentInChildren<Car>().carID == 5 ||
						sc.cars[i].GetChild(0).GetComponentInChildren<Car>().carID == 11){
						startSounds[1].Play ();
					}
					else{
						startSounds[2].Play ();
					}
					
				}
			}
		}
	}//Start
	
	// Update is called once per frame
	void Update () {
	
	}
}
