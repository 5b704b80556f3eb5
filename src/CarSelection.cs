/*
 * Drives one car tile of a car-selection screen: a click makes the Car on the first child of
 * sc.cars[numberOfCar] current, turns its velocity, acceleration, rotation and jump values into
 * point bars, and shows the lock, buy, Twisters, Go and upgrade controls that fit whether that car
 * is isBilable and locked. The static carNumb holds the last-drawn car index and is shared by all
 * tiles, so on enable only the matching tile counts as selected, and Start replays a click on it.
 * Upgrade, BuyCar, PimpMyRideButtons and BuyCarWithTwisters components are handed this tile on
 * each click, so their actions call back into it.
 */
using UnityEngine;

public class CarSelection : MonoBehaviour {
	
	public int numberOfCar;
	public TextMesh carName;
	public TextMesh carPrice;
	
	public GameObject btnWhiteBackground;
	public GameObject btnOrangeBackground;
	
	public GameObject btnGo;
	
	/// <summary>
	/// Game units per stat point. DrawStats divides stat values by these, and UpgradeStat adds one
	/// of them per upgrade, so one upgrade raises the upgraded points by one.
	/// </summary>
	public int velocityPointsValue = 5;
	public int accelerationPointsValue = 5;
	public int rotatingSpeedPointsValue = 5;
	public int jumpPowerPointsValue = 5;
	
	/// <summary>
	/// Points from the car's default values; recomputed by every DrawStats and read by GetStat.
	/// </summary>
	private int velocityPointsDefault;
	private int accelerationPointsDefault;
	private int rotatingSpeedPointsDefault;
	private int jumpPowerPointsDefault;
	
	/// <summary>
	/// Points above the defaults: (current value - default value) / points value, truncated.
	/// </summary>
	private int velocityPointsUpgraded;
	private int accelerationPointsUpgraded;
	private int rotatingSpeedPointsUpgraded;
	private int jumpPowerPointsUpgraded;
	
	
	/// <summary>
	/// Per-stat point cap, read at Upgrade.startIndex - 1 (velocity, acceleration, rotation, jump).
	/// </summary>
	public int[] maxCarStats = {8,8,8,8};
	
	public Transform carContainer;
	
	public DrawStat velocityStat;
	public DrawStat accelerationStat;
	public DrawStat rotateStat;
	public DrawStat jumpStat;
	
	public bool defaultSelectedCar = false;
	
	/// <summary>
	/// Null until DrawStats first runs, which is why showGoButton checks it.
	/// </summary>
	private Car thisCar;
	
	/// <summary>
	/// Static, so it outlives this tile being disabled and decides which tile counts as selected
	/// when the screen is enabled again.
	/// </summary>
	public static int carNumb = 0;
	
	public SelectCar sc;
	
	public GameObject imgLock;
	public GameObject imgGreenLock;
	public GameObject btnBuyCar;
	public GameObject btnBuyCarPressed;
	
	public Constants cont;
	
	public ImagesOfCar iocObject;
	
	public GameObject powerupsProperties;
	public GameObject powerupsButton;
	public GameObject carProperties;
	
	public GameObject btnPimpMyRideDefault;
	public GameObject btnPimpMyRidePressed;
	
	public TextMesh txtMissionForCar;
	public TextMesh txtMissionForCarChild;
	
	public GameObject btnTwisterDefault;
	public GameObject btnTwisterPressed;
	
	public GameObject[] arrayOfImages;
	
	public ShowPowerups showPowerups;

	// Use this for initialization
	void OnEnable () {
		if(carNumb == numberOfCar)
		{
			defaultSelectedCar = true;
		}
		else
		{
			defaultSelectedCar = false;	
		}
		
		// Each enable starts on the car stats panel with the powerups panel and its button hidden.
		powerupsProperties.SetActive(false);
		powerupsButton.SetActive(false);
		carProperties.SetActive(true);
		
		
		// The stored "isBilable" value for this car index overrides the Car component's field: 0
		// means not bilable, and any other value means bilable.
		if(SecurePlayerPrefs.GetInt("isBilable"+numberOfCar.ToString()) == 0)
		{
			sc.cars[numberOfCar].GetChild(0).gameObject.GetComponent<Car>().isBilable = false;
		}
		else
		{
			sc.cars[numberOfCar].GetChild(0).gameObject.GetComponent<Car>().isBilable = true;
		}
		
		// Three lock states: not bilable shows imgLock, bilable and locked shows imgGreenLock, and
		// bilable and unlocked shows a skin image instead of either lock.
		if(sc.cars[numberOfCar].GetChild(0).gameObject.GetComponent<Car>().isBilable)
		{
			imgLock.SetActive(false);
			
			if(sc.cars[numberOfCar].GetChild(0).gameObject.GetComponent<Car>().isCarLocked)
			{
				imgGreenLock.SetActive(true);
			}
			else
			{

				
				
				// jos na min imam nekoja od skins pokazi ja, inaku pokazi ja for default
				
				foreach(GameObject g in arrayOfImages)
				{
					g.SetActive(false);
				}
				
				// The first set skin flag wins, in the order 1, 2, 3. With none set, the image at
				// index 0 is shown, the same as for skin 1.
				if(sc.cars[numberOfCar].GetChild(0).gameObject.GetComponent<Car>().setSkin1)
				{
					arrayOfImages[0].SetActive(true);
				}
				else if(sc.cars[numberOfCar].GetChild(0).gameObject.GetComponent<Car>().setSkin2)
				{
					arrayOfImages[1].SetActive(true);
				}
				else if(sc.cars[numberOfCar].GetChild(0).gameObject.GetComponent<Car>().setSkin3)
				{
					arrayOfImages[2].SetActive(true);
				}
				else
				{
					arrayOfImages[0].SetActive(true);
				}
				
				
				imgGreenLock.SetActive(false);
			}
		}
		else
		{
			imgLock.SetActive(true);
			imgGreenLock.SetActive(false);
		}		
		
		// Only the selected tile, whose point totals DrawStats keeps, sets the buttons. A stat
		// already at its cap loses its upgrade buttons.
		if(defaultSelectedCar)
			foreach(Upgrade up in transform.root.GetComponentsInChildren<Upgrade>())
			{
				// startIndex must be 1 to 4, since the cap is read at startIndex - 1; startIndex 1
				// compares velocity points with maxCarStats[0].
				if(GetStat(up.startIndex) == maxCarStats[up.startIndex-1])
				{
					up.RemoveAllButtons();
				}
				else
				{
					up.EnabledDefaultButton();	
				}
			}
		
			
	}
	
	void Start()
	{
		// Replays a click on the selected tile so its stats, highlight and buttons are drawn
		// without user input.
		if(defaultSelectedCar)
		{
			OnMouseDown();
		}
	}
		
	
	void OnMouseDown()
	{
		
		// Constants.dontPlay, which OnDisable sets, skips the click sound for one call and is then
		// cleared, so the first click after a tile was disabled is silent.
		if(!Constants.dontPlay)
		{
			audio.Play();
		}
		else
		{
			Constants.dontPlay = false;	
		}
		
		
		showPowerups.isClicked = false;
		
		iocObject.SetImage(numberOfCar, this);
		
		powerupsProperties.SetActive(false);
		powerupsButton.SetActive(false);
		carProperties.SetActive(true);
		
		cont.Paint();
		
		// DrawStats must run before the loops below, because it sets thisCar and the point fields
		// that the lock checks, GetStat and the prices read.
		DrawStats();	
		
		
						
		// The true argument includes inactive PimpMyRideButtons, so they point at this tile even
		// while hidden.
		foreach(PimpMyRideButtons btn in transform.root.GetComponentsInChildren<PimpMyRideButtons>(true))
		{
			btn.cs = this;
		}
		
		
		foreach(Upgrade up in transform.root.GetComponentsInChildren<Upgrade>())
		{
			up.cs = this;
			
			// Only a bilable, unlocked car keeps its Upgrade colliders enabled. A car that is not
			// bilable shows its mission text instead and hides the Go, buy and PimpMyRide buttons.
			if(thisCar.isBilable)
			{
				
			
			
				if(thisCar.isCarLocked)
				{
					up.collider2D.enabled = false;
					btnPimpMyRideDefault.SetActive(false);
					btnPimpMyRidePressed.SetActive(false);

				}
				else
				{
					up.collider2D.enabled = true;
					btnPimpMyRideDefault.SetActive(true);
					btnPimpMyRidePressed.SetActive(true);
				}
				
				txtMissionForCar.gameObject.SetActive(false);
				txtMissionForCarChild.gameObject.SetActive(false);
			}
			else
			{
				
				txtMissionForCar.gameObject.SetActive(true);
				txtMissionForCarChild.gameObject.SetActive(true);
				
				txtMissionForCar.text = "" + thisCar.missionSecondForCar;
				txtMissionForCarChild.text = "" + thisCar.missionSecondForCar;
				
				up.collider2D.enabled = false;
				btnGo.SetActive(false);
				btnBuyCar.SetActive(false);
				btnBuyCarPressed.SetActive(false);
				btnPimpMyRideDefault.SetActive(false);
				btnPimpMyRidePressed.SetActive(false);
			}
			
			
			
			// The cap check runs again on every click, because the clicked tile may show a
			// different car from the one checked in OnEnable.
			if(GetStat(up.startIndex) == maxCarStats[up.startIndex-1])
			{
				up.RemoveAllButtons();
			}
			else
			{
				up.EnabledDefaultButton();	
			}
			
			// price = ((n * (n-1))/2 + 1) * 20
			up.price = ((GetStat(up.startIndex) * (GetStat(up.startIndex) -1 ))/2 +1 )*20;
			
		}
		
		foreach(BuyCar buyCar in transform.root.GetComponentsInChildren<BuyCar>())
		{
			buyCar.car = thisCar;
			buyCar.cs = this;
		}
	}
	
	public void DrawStats()
	{
		
		// Writing the static carNumb here marks this car as selected for every tile's next
		// OnEnable.
		carNumb = numberOfCar;
		thisCar = sc.cars[carNumb].GetChild(0).gameObject.GetComponent<Car>();
		
		carName.text = thisCar.car_name;
		// Child TextMesh objects under the name and price labels get the same text; the price
		// lookup also includes inactive children.
		TextMesh[] arrayOfTexts = carName.GetComponentsInChildren<TextMesh>();
		
		foreach(TextMesh t in arrayOfTexts)
		{
			t.text = thisCar.car_name;
		}
		
		carPrice.text = thisCar.price.ToString();
		
		TextMesh[] arrayOfPriceTexts = carPrice.GetComponentsInChildren<TextMesh>(true);
		foreach(TextMesh t in arrayOfPriceTexts)
		{
			t.text = thisCar.price.ToString();
		}
		
		velocityPointsDefault = 0;
		accelerationPointsDefault = 0;
		rotatingSpeedPointsDefault = 0;
		jumpPowerPointsDefault = 0;
		
		velocityPointsUpgraded = 0;
		accelerationPointsUpgraded = 0;
		rotatingSpeedPointsUpgraded = 0;
		jumpPowerPointsUpgraded = 0;
		
		// Example: velocityDefault 20 and maxVelocity 30 with velocityPointsValue 5 give 4 default
		// points and (30 - 20) / 5 = 2 upgraded points, so GetStat(1) returns 6.
		velocityPointsDefault = (int)(thisCar.velocityDefault / velocityPointsValue);
		accelerationPointsDefault = (int)(thisCar.accelerationDefault / accelerationPointsValue);
		rotatingSpeedPointsDefault = (int)(thisCar.rotateSpeedDefault / rotatingSpeedPointsValue);
		jumpPowerPointsDefault = (int)(thisCar.jumpPowerDefault / jumpPowerPointsValue);
		
		
		velocityPointsUpgraded = (int)((thisCar.maxVelocity - thisCar.velocityDefault) / velocityPointsValue);
		accelerationPointsUpgraded = (int)((thisCar.acceleration - thisCar.accelerationDefault)/ accelerationPointsValue);
		rotatingSpeedPointsUpgraded = (int)((thisCar.rotate_speed - thisCar.rotateSpeedDefault) / rotatingSpeedPointsValue);
		jumpPowerPointsUpgraded = (int)((thisCar.jump_power - thisCar.jumpPowerDefault)/ jumpPowerPointsValue);
		
		velocityStat.Set(velocityPointsDefault, velocityPointsUpgraded, maxCarStats[0]);
		accelerationStat.Set(accelerationPointsDefault, accelerationPointsUpgraded, maxCarStats[1]);
		rotateStat.Set(rotatingSpeedPointsDefault, rotatingSpeedPointsUpgraded, maxCarStats[2]);
		jumpStat.Set(jumpPowerPointsDefault, jumpPowerPointsUpgraded, maxCarStats[3]);
		
		// Every sibling tile, this one included, is reset to the white background first, and then
		// this tile alone is set to orange.
		foreach(CarSelection cs in transform.parent.GetComponentsInChildren<CarSelection>())
		{
			cs.btnWhiteBackground.SetActive(true);
			cs.btnOrangeBackground.SetActive(false);
		}
		
		btnWhiteBackground.SetActive(false);
		btnOrangeBackground.SetActive(true);
		
		
		
		
		// A bilable, locked car shows the buy buttons, or the Twisters buttons when
		// buyingForTwisters is set. A bilable, unlocked car shows Go, and a car that is not
		// bilable shows none of these.
		if(thisCar.isBilable)
		{
			if(thisCar.isCarLocked)
			{
				if(!thisCar.buyingForTwisters)
				{
					btnGo.SetActive(false);
					btnBuyCar.SetActive(true);
					btnBuyCarPressed.SetActive(true);
					HideBuyWithTwistersBtn();
				}
				else
				{
					ShowBuyWithTwistersBtn();
					
					foreach(BuyCarWithTwisters byWist in transform.root.GetComponentsInChildren<BuyCarWithTwisters>())
					{
						byWist.policeCar = thisCar;
						byWist.cs = this;
					}
					
					btnGo.SetActive(false);
					btnBuyCar.SetActive(false);
					btnBuyCarPressed.SetActive(false);
					
				}
				

			}
			else
			{
				btnGo.SetActive(true);
				btnBuyCar.SetActive(false);
				btnBuyCarPressed.SetActive(false);
				
				HideBuyWithTwistersBtn();
			}
		}
		else
		{
			btnGo.SetActive(false);
			btnBuyCar.SetActive(false);
			btnBuyCarPressed.SetActive(false);
			
			HideBuyWithTwistersBtn();
		}
		
		// Runs on every redraw, so an upgrade made through UpgradeStat reaches SaveCar at once.
		cont.SaveCar(thisCar, carNumb);
				
		// Prices are recomputed here as well, because UpgradeStat reaches this point without going
		// through OnMouseDown.
		foreach(Upgrade up in transform.root.GetComponentsInChildren<Upgrade>())
		{
			up.price = ((GetStat(up.startIndex) * (GetStat(up.startIndex) -1 ))/2 +1 )*20;
		}
	
		
	}
	
	/// <summary>
	/// index follows Upgrade.startIndex (1 velocity, 2 acceleration, 3 rotation, 4 jump). Any other
	/// value changes nothing but still redraws. maxCarStats is not checked here.
	/// </summary>
	public void UpgradeStat(int index)
	{
		switch(index)
		{
			case 1:
			thisCar.maxVelocity += velocityPointsValue;
			break;
			case 2:
			thisCar.acceleration += accelerationPointsValue;
			break;
			case 3:
			thisCar.rotate_speed += rotatingSpeedPointsValue;
			break;
			case 4:
			thisCar.jump_power += jumpPowerPointsValue;
			break;
		}
		
		
		
		
		DrawStats();
	}
	
	/// <summary>
	/// Returns default plus upgraded points as of the last DrawStats, and 10 for an index outside 1
	/// to 4.
	/// </summary>
	public int GetStat(int index)
	{
		switch(index)
		{
			case 1:
			return velocityPointsDefault + velocityPointsUpgraded;
			case 2:
			return accelerationPointsDefault + accelerationPointsUpgraded;
			case 3:
			return rotatingSpeedPointsDefault + rotatingSpeedPointsUpgraded;
			case 4:
			return jumpPowerPointsDefault + jumpPowerPointsUpgraded;
			default:
			return 10;
		}
	}
	
	/// <summary>
	/// Switches the tile to its unlocked look. The buy buttons and both locks are hidden, the
	/// Upgrade colliders follow thisCar.isCarLocked, and Go appears 0.2 s later through Invoke.
	/// </summary>
	public void showGoButton()
	{
		btnBuyCar.SetActive(false);
		btnBuyCarPressed.SetActive(false);
		imgLock.SetActive(false);
		imgGreenLock.SetActive(false);
		
		foreach(Upgrade up in transform.root.GetComponentsInChildren<Upgrade>())
		{
			if(thisCar != null)
			{
				if(thisCar.isCarLocked)
				{
					up.collider2D.enabled = false;
				}
				else
				{
					up.collider2D.enabled = true;
				}
			}
		}
		
		Invoke("EnableGoBtn", 0.2f);
		
	
	}
	
	private void EnableGoBtn()
	{
		btnGo.SetActive(true);
	}
	
	private void ShowBuyWithTwistersBtn()
	{
		btnTwisterDefault.SetActive(true);
		btnTwisterPressed.SetActive(true);		
	}
	
	public void HideBuyWithTwistersBtn()
	{
		btnTwisterDefault.SetActive(false);
		btnTwisterPressed.SetActive(false);
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	void OnDisable()
	{
		Constants.dontPlay = true;
	}
	
	
	public void ShowPimpMyRideButtons()
	{
		btnPimpMyRideDefault.SetActive(true);
		btnPimpMyRidePressed.SetActive(true);
	}
	
	/// <summary>
	/// Public entry that runs the same steps as a direct click, sound check included.
	/// </summary>
	public void ClickOnCarSelection()
	{
		this.OnMouseDown();
	}
}
