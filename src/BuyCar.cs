/*
 * Buys the selected car with coins when clicked. If the balance covers car.price, it unlocks and
 * saves the car, deducts the price, shows the go and pimp-my-ride buttons and reports achievement
 * progress. Otherwise it opens the out-of-money panel.
 */
using UnityEngine;

public class BuyCar : MonoBehaviour {

	public Car car;
	public CarSelection cs;
	public GameObject btnBuyPressed, outOfMoneyContainer, btnPimpMyRideDefault, btnPimpMyRidePressed;
	
	// Use this for initialization
	void Start () {
		btnBuyPressed.renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void OnMouseDown () {
		audio.Play();
		gameObject.renderer.enabled = false;
		btnBuyPressed.renderer.enabled = true;		

		// An equal balance is enough: 100 coins buy a car priced 100.
		if(Constants.coins >= car.price) {
			car.isCarLocked = false;
			cs.showGoButton();
			Constants.DecreaseAmountOfCoins(car.price);
			
			cs.cont.SaveCar(car, CarSelection.carNumb);
			btnPimpMyRideDefault.SetActive(true);
			btnPimpMyRidePressed.SetActive(true);
			AchievementUnlock.achievementUnlock.SetProgress(17);
		}
		else {
			outOfMoneyContainer.SetActive(true);
		}
	}

	void OnMouseUp() {
		gameObject.renderer.enabled = true;
		btnBuyPressed.renderer.enabled = false;
	}
}
