/*
 * Buys the police car through the Unibill in-app store. Start checks that the inventory resource
 * exists, subscribes to the biller's events, initialises it and caches the item list. A click then
 * starts a purchase of items[3], and the completion handler unlocks the car and saves it as slot
 * 11. If the biller did not report success, clicks show a not-available message instead.
 */
using UnityEngine;

public class BuyCarWithTwisters : MonoBehaviour {

	public Car policeCar;
	public CarSelection cs;
	public GameObject btnBuyPressed, outOfMoneyContainer;
	public GameObject btnPimpMyRideDefault, btnPimpMyRidePressed;
	private PurchasableItem[] items;				// cache all purchasable items at start.
	
	public GameObject notAvailableInCountry;
	public TextMesh txtNotAvailable;
	
	private bool showNotAvailable;
	
	public Constants c;
	
	// Use this for initialization
	void Start () {
		btnBuyPressed.renderer.enabled = false;
		
		// Without the inventory resource, the object is disabled before any event is subscribed or
		// the item cache is filled.
		if (Resources.Load("unibillInventory.json") == null) {
			Debug.LogError("You must define your purchasable inventory within the inventory editor!");
			gameObject.SetActive(false);
			return;
		}

		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseCancelled += onCancelled;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		Unibiller.Initialise();

		init();
	}
	
	void onBillerReady(UnibillState state) {
		// Any state whose text is not SUCCESS marks purchasing as unavailable. The flag starts
		// false, so clicks that arrive before this callback still try to buy.
		if(state.ToString() != "SUCCESS"){
			showNotAvailable = true;
		} else {
			Debug.Log("onBillerReady:" + state);
			showNotAvailable = false;
		}
	}
	
	void onTransactionsRestored(bool success) {
		Debug.Log("Transactions restored.");
	}
	
	void onPurchased(PurchaseEvent e) {
		Debug.Log("Purchase OK: " + e.PurchasedItem.Id);		
		Debug.Log(">>>>>>>>>" + items[3].Id.ToString());	
		
		// Items are matched by the text of their Id; purchases of any other item are only logged.
		if(e.PurchasedItem.Id.ToString() == items[3].Id.ToString()) {
			//buy police car
			Debug.Log("Buying managed product");
			policeCar.isCarLocked = false;
			cs.showGoButton();
			cs.HideBuyWithTwistersBtn();
			cs.ShowPimpMyRideButtons();
			c.SaveCar(policeCar, 11);
			AchievementUnlock.achievementUnlock.SetProgress(16);
		}
		
		Debug.Log(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));
	}
	
	void onCancelled(PurchasableItem item) {
		Debug.Log("Purchase cancelled: " + item.Id);
	}
	
	void onFailed(PurchasableItem item) {
		Debug.Log("Purchase failed: " + item.Id);
	}

	private void init() {
		items = Unibiller.AllPurchasableItems;
	}

	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseDown () {
		audio.Play();
		gameObject.renderer.enabled = false;
		btnBuyPressed.renderer.enabled = true;
		BuyPoliceCar();
	}
	
	void OnMouseUp () {
		gameObject.renderer.enabled = true;
		btnBuyPressed.renderer.enabled = false;
	}
	
	public void BuyPoliceCar() {
		Debug.Log("Buy police car");
		
		if(!showNotAvailable)
			Unibiller.initiatePurchase(items[3]);
		else {
			notAvailableInCountry.SetActive(true);
			txtNotAvailable.text = "In app purchase not \navailable in your country.";
		}
	}
}
