/*
 * Resets the mission's progress on its own level and disables itself on any other level.
 */
using UnityEngine;

public class CastMissionControler : MonoBehaviour {

	public MissionObject mission;

	public SelectCar selectCar;

	public int lvl;

	public int missionObjectivesCount = 1;

	void OnEnable () {
		if(lvl == Constants.currentPlayingLevel){
			mission.maxprogress = missionObjectivesCount;
			mission.progress = 0;
		}
		else
			enabled = false;
	}

	void Update(){
		if(lvl == Constants.currentPlayingLevel){
			// Reapplies the target count every frame in case something else changes maxprogress.
			if(mission.maxprogress != missionObjectivesCount)
				mission.maxprogress = missionObjectivesCount;
		}
	}
}
