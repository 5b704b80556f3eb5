/*
 * Resets the mission's progress on its own level, otherwise disables itself, and adds one progress
 * for every Car collider entering its trigger.
 */
using UnityEngine;

public class HitEnemyMissionControler : MonoBehaviour{

	public MissionObject mission;

	public SelectCar selectCar;

	public int lvl;

	public int missionObjectivesCount = 1;

	void Start () {
		if(lvl == Constants.currentPlayingLevel){
			mission.maxprogress = missionObjectivesCount;
			mission.progress = 0;
		}
		else
			enabled = false;
	}

	void OnTriggerEnter2D(Collider2D other){
		// Disabling the script does not stop trigger callbacks, hence the level check here too.
		if(other.transform.GetComponent<Car>() && lvl == Constants.currentPlayingLevel)
		{
			mission.progress++;
		}
	}
}
