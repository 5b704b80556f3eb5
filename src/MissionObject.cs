/*
 * Shows mission progress on a fill bar. When mission two completes, it unlocks the car mapped to
 * the current level and grants one twister the first time. Other code raises the public progress
 * field. GetMissionStatus both scales progress to 0–1 and sets missionIsDone as a side effect, so
 * Update's bar check must run before the done check reads that flag.
 */
using UnityEngine;

public class MissionObject : MonoBehaviour {

	public int progress;

	public Transform fillBar;

	public int missionIndex = 1;

	public bool missionIsDone;

	public int maxprogress = 10;

	public int[] unlockCarIndexs;

	public SelectCar sc;

	public bool increasedTwisters;

	public GameObject particleObject;

	public GameObject positionOfParticle;
	// Use this for initialization

	void OnEnable () {
		increasedTwisters = false;
	}

	void Start () {
		fillBar.localScale = new Vector3(0,1,1);
	}
	
	// Update is called once per frame
	void Update () {
		if(fillBar.localScale.x != GetMissionStatus())
		{
			fillBar.localScale = new Vector3(GetMissionStatus(),1,1);
		}

		//mission already done before
		if(missionIndex == 2 && PlayerPrefs.GetInt("isMissionTwoDone" + Constants.currentPlayingLevel) != 0)
		{
			// A mission already saved as done shows a full bar. missionIsDone follows on the next
			// frame, and the saved flag stops a second twister.
			progress = maxprogress;
		}

		//see if mission is done
		if(missionIsDone && missionIndex == 2){
 			//unlockCars
			
			if(unlockCarIndexs.Length > Constants.currentPlayingLevel){
				// unlockCarIndexs is indexed by level number, and the length check skips levels
				// that have no car mapped.
				if(!sc.cars[unlockCarIndexs[Constants.currentPlayingLevel]].GetChild(0).GetComponent<Car>().isBilable)
				{
					sc.cars[unlockCarIndexs[Constants.currentPlayingLevel]].GetChild(0).GetComponent<Car>().isBilable = true;
					SecurePlayerPrefs.SetInt("isBilable" + sc.cars[unlockCarIndexs[Constants.currentPlayingLevel]].GetChild(0).GetComponent<Car>().carID, 1);
				}
				
			}
			
			// The saved flag grants the twister once per level across sessions. increasedTwisters,
			// cleared in OnEnable, guards within a session.
			if(!increasedTwisters && PlayerPrefs.GetInt("isMissionTwoDone" + Constants.currentPlayingLevel) == 0)
			{
				Constants.numberOfTwisters = Constants.numberOfTwisters + 1;
				SecurePlayerPrefs.SetInt("twisters",Constants.numberOfTwisters);
				increasedTwisters = true;
				
				PlayerPrefs.SetInt("isMissionTwoDone" + Constants.currentPlayingLevel,1);
				
				//show particle
				GameObject particle = Instantiate(particleObject, positionOfParticle.transform.position, positionOfParticle.transform.rotation) as GameObject;
				particle.transform.parent = transform.parent;
				particle.SetActive(true);
				Destroy(particle,3);
			}

			// Disabling stops further Update calls, so the unlock and the particle do not repeat.
			this.enabled = false;
		}
		
	}
	
	float GetMissionStatus(){
		if(progress >= maxprogress)
		{
			missionIsDone = true;
			
			return 1; 
		} else if(progress <=0){
			missionIsDone = false;
			
			return 0;
		} else{
			// With progress 3 and max 10 this returns 0.3. Between the bounds, missionIsDone keeps
			// its earlier value.
			return (float)progress/maxprogress;
		}
	}
}
