/*
 * On start, uses the Unibill library to check whether the fourth purchasable item has been bought.
 * If it has, the code unlocks policeCar, switches the CarSelection tile to its Go and PimpMyRide
 * buttons, passes the car to SaveCar, and replaces the buy button with its disabled version.
 */
using UnityEngine;

public class CheckIfPoliceCarIsBought : MonoBehaviour {
	
	public Car policeCar;
	public CarSelection cs;
	public Constants c;
	
	private PurchasableItem[] items;
	
	public GameObject btnBuyPoliceCar;
	public GameObject btnBuyPoliceCarPressed;
	public GameObject btnBuyPoliceCarDisabled;

	// Use this for initialization
	void Start () {
		// Without the inventory resource, the object deactivates itself and no purchase check
		// runs.
		if(Resources.Load("unibillInventory.json")==null){
		Debug.LogError("You must define your purchasable inventory within the inventory editor!");
		gameObject.SetActive(false);
		return;
		}
		
		Unibiller.onBillerReady += onBillerReady;
		
		Unibiller.Initialise();
		
		init();
	}
	
	private void onBillerReady(UnibillState state){
		if (state.ToString() != "SUCCESS") return;
		Debug.Log("onBillerReady:"+state);
	}
	
	void init(){
		items = Unibiller.AllPurchasableItems;
		// items must hold at least four entries; any purchase count above zero counts as bought.
		int tmpInt = Unibiller.GetPurchaseCount(items[3].Id);
		
		Debug.Log("tmpInt:"+tmpInt.ToString());
		
		if(tmpInt > 0)
		{
			
			policeCar.isCarLocked = false;
			cs.showGoButton();
			cs.HideBuyWithTwistersBtn();
			cs.ShowPimpMyRideButtons();
			
			c.SaveCar(policeCar, 11);
			
			btnBuyPoliceCar.SetActive(false);
			btnBuyPoliceCar.renderer.enabled = false;
			btnBuyPoliceCarPressed.renderer.enabled = false;
			btnBuyPoliceCarDisabled.SetActive(true);
		}
	}
}
