/*
 * Runs the store screen, selling 10, 50 or 100 twisters and the police car through Unibill. Each
 * product uses a fixed slot in the cached item list: 1 is 10, 4 is 50, 2 is 100 and 3 is the
 * police car. Update raycasts on mouse down and up to show pressed or normal sprites and to start
 * purchases. onPurchased adds bought twisters to the stored "twisters" value and the static
 * counter, then refreshes the slider. A police-car purchase unlocks the car, saves it as slot 11
 * and shows the disabled button.
 */
using UnityEngine;

public class BuyItems : MonoBehaviour {

	public GameObject btnBuyTenTwisters, btnBuyTenTwistersPressed;
	public GameObject btnBuyFiftyTwisters, btnBuyFiftyTwistersPressed;
	public GameObject btnBuyHundredTwisters, btnBuyHundredTwistersPressed;
	public GameObject btnBuyPoliceCar, btnBuyPoliceCarPressed, btnBuyPoliceCarDisabled;
	public TextMesh txtTwisters;
	public Car policeCar;
	public CarSelection cs;
	public ConvertTwistersSlider slider;
	private PurchasableItem[] items;				// cache all purchasable items at start.
	
	public Constants c;
	
	public GameObject notAvailableInCountry;
	public TextMesh txtNotAvailable;
	
	private bool showNotAvailable;	
	/// <summary>
	/// Scratch values for a twister top-up: the previously stored count and the total written back.
	/// </summary>
	private int TmpNumTwisters, TotalTwisters;

	/// <summary>
	/// Each time the store opens, every button returns to the unpressed look. The police-car button
	/// shows only while the car is locked; otherwise the disabled version replaces it.
	/// </summary>
	void OnEnable () {

		btnBuyTenTwisters.renderer.enabled = true;
		btnBuyTenTwistersPressed.renderer.enabled = false;
		btnBuyFiftyTwisters.renderer.enabled = true;
		btnBuyFiftyTwistersPressed.renderer.enabled = false;
		btnBuyHundredTwisters.renderer.enabled = true;
		btnBuyHundredTwistersPressed.renderer.enabled = false;
		btnBuyPoliceCar.renderer.enabled = true;
		btnBuyPoliceCarPressed.renderer.enabled = false;
		
		if(policeCar.isCarLocked == true) {
			btnBuyPoliceCar.SetActive(true);
			btnBuyPoliceCar.renderer.enabled = true;
			btnBuyPoliceCarPressed.renderer.enabled = false;	
			btnBuyPoliceCarDisabled.SetActive(false);			
		}
		else {
			btnBuyPoliceCar.SetActive(false);
			btnBuyPoliceCar.renderer.enabled = false;
			btnBuyPoliceCarPressed.renderer.enabled = false;
			btnBuyPoliceCarDisabled.SetActive(true);
		}
	}

	// Use this for initialization
	void Start () {

		// A missing inventory disables the store before any subscription, so neither the handlers
		// nor the item cache are set up.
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

		// A police-car purchase needs no twister update or slider refresh, so it is handled in its
		// own branch.
		if(e.PurchasedItem.Id.ToString() == items[3].Id.ToString()) {
			
			//buy police car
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
		else {
			if (e.PurchasedItem.Id.ToString() == items[1].Id.ToString()) {
				// Each top-up reads the stored count, adds the pack size and writes the same total
				// to Constants.numberOfTwisters and to storage. For example, 25 stored plus the 50
				// pack gives 75 in both.
				TmpNumTwisters = SecurePlayerPrefs.GetInt("twisters");
				TotalTwisters = TmpNumTwisters+10;
				Constants.numberOfTwisters = TotalTwisters;
				SecurePlayerPrefs.SetInt("twisters", TotalTwisters);
			}else if (e.PurchasedItem.Id.ToString() == items[2].Id.ToString()) {
				TmpNumTwisters = SecurePlayerPrefs.GetInt("twisters");
				TotalTwisters = TmpNumTwisters+100;
				Constants.numberOfTwisters = TotalTwisters;
				SecurePlayerPrefs.SetInt("twisters", TotalTwisters);
			}else if (e.PurchasedItem.Id.ToString() == items[4].Id.ToString()) {
				TmpNumTwisters = SecurePlayerPrefs.GetInt("twisters");
				TotalTwisters = TmpNumTwisters+50;
				Constants.numberOfTwisters = TotalTwisters;
				SecurePlayerPrefs.SetInt("twisters", TotalTwisters);
			}else {
			}
		
			// Runs after every purchase that is not the police car, including an unmatched item
			// that changed nothing.
			slider.FindPoints();
			slider.ConvertAtIndex(true);	
		}
	}
	
	void onCancelled(PurchasableItem item) {
	}
	
	void onFailed(PurchasableItem item) {
	}

	private void init() {
		items = Unibiller.AllPurchasableItems;
		// A count above zero means the biller already records a police-car purchase, so the
		// unlock, save and button swap are repeated here. Otherwise the button follows the car's
		// locked flag, as in OnEnable.
		int pCount = Unibiller.GetPurchaseCount(items[3].Id);
		if(pCount > 0) {
			//buy police car
			policeCar.isCarLocked = false;
			cs.showGoButton();
			cs.HideBuyWithTwistersBtn();
			cs.ShowPimpMyRideButtons();
			c.SaveCar(policeCar, 11);
			
			btnBuyPoliceCar.SetActive(false);
			btnBuyPoliceCar.renderer.enabled = false;
			btnBuyPoliceCarPressed.renderer.enabled = false;	
			btnBuyPoliceCarDisabled.SetActive(true);
		}else if(policeCar.isCarLocked == true) {
			btnBuyPoliceCar.SetActive(true);
			btnBuyPoliceCar.renderer.enabled = true;
			btnBuyPoliceCarPressed.renderer.enabled = false;	
			btnBuyPoliceCarDisabled.SetActive(false);			
		}
		else {
			btnBuyPoliceCar.SetActive(false);
			btnBuyPoliceCar.renderer.enabled = false;
			btnBuyPoliceCarPressed.renderer.enabled = false;
			btnBuyPoliceCarDisabled.SetActive(true);
		}		
	}
	
	public void Buy10Twisters() {
		if(!showNotAvailable)
			Unibiller.initiatePurchase(items[1]);
		else {
			notAvailableInCountry.SetActive(true);
			txtNotAvailable.text = "In app purchase not \navailable in your country.";
			// With purchasing unavailable no purchase flow follows, so the pressed sprite is
			// reverted after 0.2 s. Invoke finds the method by its string name, so renaming the
			// method means changing this string too.
			Invoke("BtnTenOnMouseDown", 0.2f);
		}
	}
	
	public void Buy100Twisters() {
		if(!showNotAvailable)
			Unibiller.initiatePurchase(items[2]);
		else {
			notAvailableInCountry.SetActive(true);
			txtNotAvailable.text = "In app purchase not \navailable in your country.";
			Invoke("BtnHundredOnMouseUp", 0.2f);
		}
	}
	
	public void Buy50Twisters() {
		if(!showNotAvailable)
			Unibiller.initiatePurchase(items[4]);
		else {
			notAvailableInCountry.SetActive(true);
			txtNotAvailable.text = "In app purchase not \navailable in your country.";
			Invoke("BtnFiftyOnMouseUp", 0.2f);
		}
	}
	
	public void BuyPoliceCar() {
		if(!showNotAvailable)
			Unibiller.initiatePurchase(items[3]);
		else {
			notAvailableInCountry.SetActive(true);
			txtNotAvailable.text = "In app purchase not \navailable in your country.";
			Invoke("BtnPoliceOnMouseUp", 0.2f);
		}
	}

	void Update () {
		// Release is handled before press in the same frame. The ray is cast from the cursor, and
		// only the button it hits gets its normal sprite back. A miss leaves hit.transform null,
		// so no button matches.
		if(Input.GetMouseButtonUp(0)) {
			Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.GetRayIntersection(r, Mathf.Infinity);
			
			if (hit.transform == btnBuyTenTwisters.transform) {
				btnBuyTenTwisters.renderer.enabled = true;
				btnBuyTenTwistersPressed.renderer.enabled = false;			
			}
			else if (hit.transform == btnBuyHundredTwisters.transform) {
				btnBuyHundredTwisters.renderer.enabled = true;
				btnBuyHundredTwistersPressed.renderer.enabled = false;			
			}
			else if (hit.transform == btnBuyFiftyTwisters.transform) {
				btnBuyFiftyTwisters.renderer.enabled = true;
				btnBuyFiftyTwistersPressed.renderer.enabled = false;			
			}
			else if (hit.transform == btnBuyPoliceCar.transform) {
				btnBuyPoliceCar.renderer.enabled = true;
				btnBuyPoliceCarPressed.renderer.enabled = false;	
			}
			else {
			}
		}
		// A press shows the pressed sprite, starts that product's purchase and plays the click
		// sound. The sprite is restored by the release branch or by the delayed Invoke.
		if(Input.GetMouseButtonDown(0)) {
			Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.GetRayIntersection(r, Mathf.Infinity);
			
			if (hit.transform == btnBuyTenTwisters.transform) {
				btnBuyTenTwisters.renderer.enabled = false;
				btnBuyTenTwistersPressed.renderer.enabled = true;				
				Buy10Twisters();
				audio.Play();
			}
			else if (hit.transform == btnBuyHundredTwisters.transform) {
				btnBuyHundredTwisters.renderer.enabled = false;
				btnBuyHundredTwistersPressed.renderer.enabled = true;
				Buy100Twisters();
				audio.Play();
			}
			else if (hit.transform == btnBuyFiftyTwisters.transform) {
				btnBuyFiftyTwisters.renderer.enabled = false;
				btnBuyFiftyTwistersPressed.renderer.enabled = true;
				Buy50Twisters();
				audio.Play();
			}
			else if (hit.transform == btnBuyPoliceCar.transform) {
				btnBuyPoliceCar.renderer.enabled = false;
				btnBuyPoliceCarPressed.renderer.enabled = true;
				BuyPoliceCar();
				audio.Play();
			}
		}
	}
	
	/// <summary>
	/// Puts the 10-twister button back to unpressed; it is reached only through Invoke by name.
	/// </summary>
	void BtnTenOnMouseDown() {
		btnBuyTenTwisters.renderer.enabled = true;
		btnBuyTenTwistersPressed.renderer.enabled = false;						
	}
	
	void BtnFiftyOnMouseUp() {
		btnBuyFiftyTwisters.renderer.enabled = true;
		btnBuyFiftyTwistersPressed.renderer.enabled = false;							
	}
	
	void BtnHundredOnMouseUp() {
		btnBuyHundredTwisters.renderer.enabled = true;
		btnBuyHundredTwistersPressed.renderer.enabled = false;							
	}
	
	void BtnPoliceOnMouseUp() {
		btnBuyPoliceCar.renderer.enabled = true;
		btnBuyPoliceCarPressed.renderer.enabled = false;							
	}
}
