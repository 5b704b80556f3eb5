/*
 * Runs the skin-shop screen for the current car. Update hit-tests mouse presses against the Buy,
 * Back, Go and twister buttons, and watches selectedItem, which PimpMyRideButtons set, to switch
 * between the buy-for-coins, buy-for-twisters and Go states. Purchases deduct Constants.coins or
 * Constants.numberOfTwisters, mark the skin unlocked on the Car and save it through cont.SaveCar.
 * Go writes the chosen skin flags to the Car and closes the screen. When the tutorial has not been
 * shown, a chain of Invoke calls moves tutorialBlank with iTween between the newPosition objects
 * and rewrites the tutorial texts.
 */
using UnityEngine;

public class PimpMyRide : MonoBehaviour {

	public GameObject btnBuyDefault;
	public GameObject btnBuyPressed;
	public GameObject btnBackDefault;
	public GameObject btnBackPressed;
	public GameObject btnGoDefault;
	public GameObject btnGoPressed;
	public GameObject btnTwisterDefault;
	public GameObject btnTwisterPressed;
	
	public GameObject[] leftBtnArrayOfImages;
	public GameObject[] middleBtnArrayOfImages;
	public GameObject[] rightBtnArrayOfImages;
	
	/// <summary>
	/// The skin button currently chosen. PimpMyRideButtons set it when they are enabled or clicked,
	/// and Update and the buy and Go actions read it.
	/// </summary>
	public PimpMyRideButtons selectedItem;
	public ImagesOfCar iObject;
	
	public TextMesh txtPrice;
	public TextMesh txtPriceChild;

	public GameObject blankScreen;
	
	/// <summary>
	/// The selection Update last handled; comparing it with selectedItem lets Update redo the
	/// button layout only once per change.
	/// </summary>
	public PimpMyRideButtons temporaryGameObject;
	
	public GameObject outOfMoneyContainer;
	
	public Constants cont;
	
	public CarSelection cs;
	
	public Tutorial tutorial;
	
	public GameObject tutorialBlank;//the object that will be moved to empty places,to point at different buttons
	
	public TextMesh txtForTutorialLeft;//text for tutorial
	public TextMesh txtForTutorialRight;//text for tutorial
	
	/// <summary>
	/// Targets for tutorialBlank: newPosition2, 21 and 22 during the skin walkthrough, newPosition3
	/// at the buy step, and newPosition4 when the screen closes.
	/// </summary>
	public 	GameObject newPosition2;
	public 	GameObject newPosition21;
	public 	GameObject newPosition22;
	public 	GameObject newPosition3;
	public 	GameObject newPosition4;
	/// <summary>
	/// Arms a one-shot GoToBuyBtn tutorial step. It is set true only when a locked twister skin is
	/// shown, and cleared as soon as the step is scheduled.
	/// </summary>
	private bool canClick;
	
	/// <summary>
	/// Resets the screen to its default look: both press states released, Buy and twister hidden,
	/// Go shown and price hidden, which suits an already unlocked skin. Copying selectedItem into
	/// temporaryGameObject keeps Update from laying out that same selection again until the player
	/// picks another.
	/// </summary>
	void OnEnable () {
		btnBuyDefault.renderer.enabled = true;
		btnBuyPressed.renderer.enabled = false;
		btnBackDefault.renderer.enabled = true;
		btnBackPressed.renderer.enabled = false;
		
		blankScreen.SetActive(true);
		
		// Only the entry at iObject.imgNum in each image array is turned on here; OnDisable turns
		// every entry off again.
		leftBtnArrayOfImages[iObject.imgNum].SetActive(true);
		middleBtnArrayOfImages[iObject.imgNum].SetActive(true);
		rightBtnArrayOfImages[iObject.imgNum].SetActive(true);
		
		ButtonBuyTurnOff();
		ButtonBuyReleased();		
		ButtonGoReleased();
		ButtonGoTurnOn();
		
		temporaryGameObject = selectedItem;
		HideTxtPrice();

		HideBtnTwister();
		BtnTwisterReleased();

		if(!tutorial.isShownTutorial())
		{
			ShowTutorial();
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		#region input
		// Mouse-down only swaps the hit button to its pressed sprite and plays the click; the
		// action itself runs on mouse-up.
		if(Input.GetMouseButtonDown(0)){//check when left mouse button is pressed
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// When nothing is hit, hit.transform is null and matches none of the buttons below.
			RaycastHit2D hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
			if(hit.transform == btnBuyDefault.transform){
				audio.Play ();
				ButtonBuyPressed();
			}
			if(hit.transform == btnBackDefault.transform){
				audio.Play ();
				ButtonBackPressed();
			}
			if(hit.transform == btnGoDefault.transform){
				audio.Play ();
				ButtonGoPressed();
			}
			if(hit.transform == btnTwisterDefault.transform){
				audio.Play ();
				BtnTwisterPressed();
			}

		}
		//buttons
		if(Input.GetMouseButtonUp(0)){//check when left mouse button is released
			// The release is hit-tested again at the current mouse position, so an action runs
			// only if the pointer is released over that button.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
			if(hit.transform == btnBackDefault.transform){
				ButtonBackReleased();

			}
			if(hit.transform == btnBuyDefault.transform){
				ButtonBuyReleased();
				BuyFunction();

			}
			if(hit.transform == btnGoDefault.transform){
				ButtonGoReleased();
				ButtonGoFunction();				
			}
			if(hit.transform == btnTwisterDefault.transform){
				BtnTwisterReleased();
				BuyInTwisters();
			}
		}
		#endregion input
		
		// Runs once per selection change. A locked skin with a nonzero price is a coin purchase, a
		// locked skin at index 0 with price 0 is treated as freely usable, and any other locked
		// skin is bought with twisters at the Car's priceForSkinInTwisters.
		if(selectedItem != temporaryGameObject)		
		{
			if(!selectedItem.isUnlocked)
			{
				// In the tutorial, a twister skin selection arms canClick, and the buy hint
				// follows two seconds later through GoToBuyBtn.
				if(!tutorial.isShownTutorial() && canClick)
				{
					canClick = false;
					Invoke("GoToBuyBtn",2f);
				}
				ButtonBuyTurnOn();
				ButtonGoTurnOff();
				
				// Shown first, then hidden again in the default-skin branch below.
				ShowTxtPrice();

				if(selectedItem.price != 0)
				{
					txtPrice.text = "" + selectedItem.price.ToString();
					txtPriceChild.text = "" + selectedItem.price.ToString();
					HideBtnTwister();
					BtnTwisterReleased();
				}
				else if(selectedItem.indexOfSkin == 0)
				{
					ButtonBuyTurnOff();
					ButtonGoTurnOn();
					HideTxtPrice();
					HideBtnTwister();
				}
				else
				{
					// The twister price comes from the Car of the current car slot, not from the
					// button's own priceInTwisters.
					txtPrice.text = "" + selectedItem.cs.sc.cars[selectedItem.cs.numberOfCar].GetChild(0).GetComponent<Car>().priceForSkinInTwisters.ToString();
					txtPriceChild.text = "" + selectedItem.cs.sc.cars[selectedItem.cs.numberOfCar].GetChild(0).GetComponent<Car>().priceForSkinInTwisters.ToString();					
					ButtonBuyTurnOff();
					ShowBtnTwister();
					// Lets the else branch below schedule GoToBuyBtn on later frames while this
					// selection stays unchanged.
					canClick = true;
				}
			}
			else
			{
				ButtonBuyTurnOff();
				ButtonGoTurnOn();
				HideTxtPrice();	
				HideBtnTwister();
			}	
			temporaryGameObject = selectedItem;
		}
		else
		{
			// The same tutorial step as above, for the frames after the selection has been
			// processed.
			if(!tutorial.isShownTutorial() && canClick)
			{
				canClick = false;
				Invoke("GoToBuyBtn",2f);
			}
		}
	}//Update

	#region Go

	void ButtonGoTurnOn()
	{
		btnGoDefault.SetActive(true);
		btnGoPressed.SetActive(true);
	}
	
	void ButtonGoTurnOff()
	{
		btnGoDefault.SetActive(false);
		btnGoPressed.SetActive(false);
	}

	void ButtonGoPressed()
	{
		btnGoDefault.renderer.enabled = false;
		btnGoPressed.renderer.enabled = true;
	}

	void ButtonGoReleased()
	{
		btnGoDefault.renderer.enabled = true;
		btnGoPressed.renderer.enabled = false;
	}

	/// <summary>
	/// Applies the chosen skin to the current car. indexOfSkin 1 sets only setSkin2, 2 sets only
	/// setSkin3, and any other value sets only setSkin1, so exactly one flag ends up true. The car
	/// is saved, the screen and blankScreen are hidden, and the car-selection preview is reset to
	/// that flag's image before iocObject.SetImage refreshes it.
	/// </summary>
	void ButtonGoFunction()
	{
		Constants.setSkin = selectedItem.indexOfSkin;		
		selectedItem.cs.sc.cars[selectedItem.cs.numberOfCar].GetChild(0).GetComponent<Car>().skin = selectedItem.indexOfSkin;
		
		if(selectedItem.indexOfSkin == 1)
 		{
			selectedItem.cs.sc.cars[selectedItem.cs.numberOfCar].GetChild(0).GetComponent<Car>().setSkin1 = false;
			selectedItem.cs.sc.cars[selectedItem.cs.numberOfCar].GetChild(0).GetComponent<Car>().setSkin2 = true;
			selectedItem.cs.sc.cars[selectedItem.cs.numberOfCar].GetChild(0).GetComponent<Car>().setSkin3 = false;
		}
		else if(selectedItem.indexOfSkin == 2)
		{
			selectedItem.cs.sc.cars[selectedItem.cs.numberOfCar].GetChild(0).GetComponent<Car>().setSkin1 = false;
			selectedItem.cs.sc.cars[selectedItem.cs.numberOfCar].GetChild(0).GetComponent<Car>().setSkin2 = false;
			selectedItem.cs.sc.cars[selectedItem.cs.numberOfCar].GetChild(0).GetComponent<Car>().setSkin3 = true;		
		}
		else
		{
			selectedItem.cs.sc.cars[selectedItem.cs.numberOfCar].GetChild(0).GetComponent<Car>().setSkin1 = true;
			selectedItem.cs.sc.cars[selectedItem.cs.numberOfCar].GetChild(0).GetComponent<Car>().setSkin2 = false;
			selectedItem.cs.sc.cars[selectedItem.cs.numberOfCar].GetChild(0).GetComponent<Car>().setSkin3 = false;		
		}
		cont.SaveCar(selectedItem.cs.sc.cars[iObject.imgNum].GetChild(0).GetComponent<Car>(),
			selectedItem.cs.sc.cars[iObject.imgNum].GetChild(0).GetComponent<Car>().carID);
		transform.gameObject.SetActive(false);
		blankScreen.SetActive(false);

		// All preview images are hidden first, so only one stays active after the branch below.
		foreach(GameObject o in selectedItem.cs.arrayOfImages)
		{
			o.SetActive(false);
		}
		if(selectedItem.cs.sc.cars[selectedItem.cs.numberOfCar].GetChild(0).GetComponent<Car>().setSkin1)
		{
			selectedItem.cs.arrayOfImages[0].SetActive(true);
		}
		else if(selectedItem.cs.sc.cars[selectedItem.cs.numberOfCar].GetChild(0).GetComponent<Car>().setSkin2)
		{
			selectedItem.cs.arrayOfImages[1].SetActive(true);
		}
		else if(selectedItem.cs.sc.cars[selectedItem.cs.numberOfCar].GetChild(0).GetComponent<Car>().setSkin3)
		{
			selectedItem.cs.arrayOfImages[2].SetActive(true);
		}
		else
		{
			selectedItem.cs.arrayOfImages[0].SetActive(true);
		}
		selectedItem.cs.iocObject.SetImage(selectedItem.cs.numberOfCar, selectedItem.cs);
	}

	#endregion Go

	#region Back

	void ButtonBackTurnOn()
	{
		btnBackDefault.SetActive(true);
		btnBackPressed.SetActive(true);
	}

	void ButtonBackTurnOff()
	{
		btnBackDefault.SetActive(false);
		btnBackPressed.SetActive(false);
	}

	void ButtonBackPressed()
	{
		btnBackDefault.renderer.enabled = false;
		btnBackPressed.renderer.enabled = true;
	}

	/// <summary>
	/// Releasing Back restores the sprites and closes the shop without saving anything; OnDisable
	/// then runs its cleanup.
	/// </summary>
	void ButtonBackReleased()
	{
		btnBackDefault.renderer.enabled = true;
		btnBackPressed.renderer.enabled = false;
		transform.gameObject.SetActive(false);
		blankScreen.SetActive(false);
	}

	#endregion Back


	#region Buy

	void ButtonBuyPressed()
	{
		btnBuyDefault.renderer.enabled = false;
		btnBuyPressed.renderer.enabled = true;
	}
	
	void ButtonBuyReleased()
	{
		btnBuyDefault.renderer.enabled = true;
		btnBuyPressed.renderer.enabled = false;
	}

	void ButtonBuyTurnOff()
	{
		btnBuyDefault.SetActive(false);
		btnBuyPressed.SetActive(false);
	}

	void ButtonBuyTurnOn()
	{
		btnBuyDefault.SetActive(true);
		btnBuyPressed.SetActive(true);
	}

	/// <summary>
	/// Coin purchase for the selected skin. With 500 coins and a price of 300, the balance becomes
	/// 200 and is saved, Buy is swapped for Go and the lock image is hidden. A price of zero only
	/// logs, and too few coins opens outOfMoneyContainer and changes nothing.
	/// </summary>
	void BuyFunction()
	{		
		if(selectedItem.price != 0)
		{
			if(Constants.coins >= selectedItem.price)
			{
				Constants.coins = Constants.coins - selectedItem.price;	
				Constants.SaveCoinsValue();
				ButtonBuyTurnOff();
				ButtonGoTurnOn();
				selectedItem.isUnlocked = true;
				HideTxtPrice();
				// This purchase path records the unlock in the Car's isSkin2Unlocked flag, which
				// PimpMyRideButtons read back for index 1.
				selectedItem.cs.sc.cars[selectedItem.cs.numberOfCar].GetChild(0).GetComponent<Car>().isSkin2Unlocked = true;
				selectedItem.lockImage.SetActive(false);
				cont.SaveCar(selectedItem.cs.sc.cars[iObject.imgNum].GetChild(0).GetComponent<Car>(),
			selectedItem.cs.sc.cars[iObject.imgNum].GetChild(0).GetComponent<Car>().carID);
				
				// Achievement ids 18 and 19 advance together on every successful coin purchase.
				AchievementUnlock.achievementUnlock.SetProgress(18);
				AchievementUnlock.achievementUnlock.SetProgress(19);	
			}
			else
			{
				outOfMoneyContainer.SetActive(true);
			}
		}
		else
		{
			Debug.Log("Price is zero");
		}
	}
	#endregion Buy

	#region Text
	void ShowTxtPrice()
	{
		txtPrice.gameObject.SetActive(true);
		txtPriceChild.gameObject.SetActive(true);
	}

	void HideTxtPrice()
	{
		txtPrice.gameObject.SetActive(false);
		txtPriceChild.gameObject.SetActive(false);
	}

	#endregion Text

	/// <summary>
	/// While the tutorial is still pending, closing the shop clears both texts, moves the pointer
	/// to newPosition4 over two seconds and schedules the powerups hint a second later. All three
	/// image arrays are then fully hidden, undoing OnEnable.
	/// </summary>
	void OnDisable()
	{
		if(!tutorial.isShownTutorial())
		{
			txtForTutorialLeft.text = "";			
			txtForTutorialRight.text = "";
			txtForTutorialLeft.gameObject.SetActive(false);
			txtForTutorialRight.gameObject.SetActive(true);
			iTween.MoveTo(tutorialBlank,newPosition4.transform.position,2f);
			Invoke("ShowForPowerups",1f);
		}
		for(int i = 0;i<leftBtnArrayOfImages.Length;i++)
		{
			leftBtnArrayOfImages[i].SetActive(false);
		}
		for(int i = 0;i<middleBtnArrayOfImages.Length;i++)
		{
			middleBtnArrayOfImages[i].SetActive(false);
		}
		for(int i = 0;i<rightBtnArrayOfImages.Length;i++)
		{
			rightBtnArrayOfImages[i].SetActive(false);
		}
	}//OnDisable

	void ShowBtnTwister()
	{
		btnTwisterDefault.SetActive(true);
		btnTwisterPressed.SetActive(true);
	}
	void HideBtnTwister()
	{
		btnTwisterDefault.SetActive(false);
		btnTwisterPressed.SetActive(false);
	}
	void BtnTwisterPressed()
	{
		btnTwisterDefault.renderer.enabled = false;
		btnTwisterPressed.renderer.enabled = true;
	}
	
	void BtnTwisterReleased()
	{
		btnTwisterDefault.renderer.enabled = true;
		btnTwisterPressed.renderer.enabled = false;
	}
	/// <summary>
	/// Twister purchase, checked against the current Car's priceForSkinInTwisters. On success the
	/// twisters are deducted and saved through SaveCoinsValue, Go replaces the twister button, and
	/// the unlock is stored in isSkin3Unlocked and saved with the car. Otherwise only
	/// outOfMoneyContainer is shown.
	/// </summary>
	void BuyInTwisters()
	{
		if(Constants.numberOfTwisters >= selectedItem.cs.sc.cars[selectedItem.cs.numberOfCar].GetChild(0).GetComponent<Car>().priceForSkinInTwisters)
		{
			selectedItem.lockImage.SetActive(false);	
			Constants.numberOfTwisters =  Constants.numberOfTwisters - selectedItem.cs.sc.cars[selectedItem.cs.numberOfCar].GetChild(0).GetComponent<Car>().priceForSkinInTwisters;
			Constants.SaveCoinsValue();
			HideBtnTwister();
			ButtonGoTurnOn();
			selectedItem.isUnlocked = true;
			HideTxtPrice();
			selectedItem.cs.sc.cars[selectedItem.cs.numberOfCar].GetChild(0).GetComponent<Car>().isSkin3Unlocked = true;
			cont.SaveCar(selectedItem.cs.sc.cars[iObject.imgNum].GetChild(0).GetComponent<Car>(),
			     selectedItem.cs.sc.cars[iObject.imgNum].GetChild(0).GetComponent<Car>().carID);
			
			AchievementUnlock.achievementUnlock.SetProgress(20);
			AchievementUnlock.achievementUnlock.SetProgress(21);
			AchievementUnlock.achievementUnlock.SetProgress(22);
		}
		else
		{
			outOfMoneyContainer.SetActive(true);
		}
	}
	

	/// <summary>
	/// First step of a timed chain: ShowTutorial, then ChangeText1, ChangeText2 and ChangeText3 at
	/// two-second intervals. Each step moves tutorialBlank over half a second to the next target.
	/// </summary>
	void ShowTutorial() {
		iTween.MoveTo(tutorialBlank,newPosition2.transform.position,0.5f);
		blankScreen.SetActive(false);
		txtForTutorialRight.gameObject.SetActive(true);
		txtForTutorialLeft.gameObject.SetActive(false);
		txtForTutorialRight.text = "Each car has three skins.\nThe default";
		Invoke("ChangeText1",2f);
	}
	void ChangeText1() {
		txtForTutorialRight.gameObject.SetActive(false);
		txtForTutorialLeft.gameObject.SetActive(true);
		txtForTutorialLeft.text = "Second skin, which\nyou can buy for coins";
		iTween.MoveTo(tutorialBlank,newPosition21.transform.position,0.5f);
		Invoke("ChangeText2",2f);
	}
	void ChangeText2() {
		txtForTutorialLeft.text = "While, the third skin\nyou can buy only for twisters";
		iTween.MoveTo(tutorialBlank,newPosition22.transform.position,0.5f);
		Invoke("ChangeText3",2f);
	}
	void ChangeText3() {
		txtForTutorialLeft.text = "                             Select this skin";
	}
	/// <summary>
	/// Scheduled from Update once a twister skin is shown during the tutorial; it moves the pointer
	/// to newPosition3 over one second.
	/// </summary>
	void GoToBuyBtn() {
		txtForTutorialLeft.text = "Buy this skin and click go.";
		iTween.MoveTo(tutorialBlank,newPosition3.transform.position,1f);
	}
	/// <summary>
	/// Invoked from OnDisable; the right text is switched on again because ChangeText1 hid it.
	/// </summary>
	void ShowForPowerups() {
		txtForTutorialLeft.text = "";			
		txtForTutorialRight.text = "";
		txtForTutorialRight.gameObject.SetActive(true);
		txtForTutorialRight.text = "To buy powerups\nclick on this button";
	}
}//PimpMyRide
