/*
 * Counts an object as destroyed for the mission once it moves faster than velocityToDestroy, if
 * the player drives the required car; it then hides itself and spawns a particle effect removed
 * after three seconds.
 */
using UnityEngine;

public class DestroyObjectsMissionControler : MonoBehaviour {

	public MissionObject mission;

	public SelectCar selectCar;

	public GameObject particleObject;

	private Car playerCar;

	private bool isRightCar;

	public Car isCar;

	public int missionObjectivesCount = 1;

	public float velocityToDestroy = 10.0f;

	void OnEnable(){
		playerCar = selectCar.cars[CarSelection.carNumb].GetChild (0).GetComponent<Car>();
		mission.maxprogress = missionObjectivesCount;
		mission.progress = 0;
		// A null isCar accepts any player car.
		if(isCar == null || playerCar == isCar) {
			isRightCar = true;
		} else {
			isRightCar = false;
		}
	}

	void Update () {
		if(this.rigidbody2D.velocity.magnitude > velocityToDestroy && isRightCar){
			// Deactivating stops further Update calls, so each object adds progress only once.
			this.gameObject.SetActive(false);
			mission.progress++;

			GameObject crateCrash = Instantiate(particleObject, this.transform.position, this.gameObject.transform.rotation) as GameObject;
			crateCrash.transform.parent = this.transform.parent;
			crateCrash.SetActive(true);
			Destroy(crateCrash, 3.0f);
		}

	}
}
