// The garage (car selection) screen, wired as its scene would be. Each clickable object stands
// apart in a row, so a click finds only its own collider.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the garage as plain objects and keeps a handle on each piece a test needs. It is driven
/// only by frames and by mouse input set through Press and Release.
/// </summary>
public class GarageScene
{
	/// <summary>
	/// Handles to the built objects, assigned only inside Build. With billing false, ten, fifty,
	/// hundred, police, policeOff and bought stay null.
	/// </summary>
	public GameObject root, carPanel, puPanel, noMoney, max, ok, go, buyCar, paint, paintScreen, back, skinBuy, skinGo, skinTwister;
	public GameObject twister, showPu, convert, save, notAvailable, ten, fifty, hundred, police, policeOff, bought, pointer;
	public TextMesh carName, carPrice, mission, price, notText, tipLeft, tipRight, skip;
	/// <summary>
	/// Sized to what Build fills: four cars, tiles, stats and upgrades, three skin buttons, five
	/// power-ups, and two picked slots and lists.
	/// </summary>
	public Car[] cars = new Car[4];
	public CarSelection[] tiles = new CarSelection[4];
	public DrawStat[] stats = new DrawStat[4];
	public Upgrade[] ups = new Upgrade[4];
	public PimpMyRideButtons[] skins = new PimpMyRideButtons[3];
	public PUScreen[] pus = new PUScreen[5];
	public PuSelectBtn[] picks = new PuSelectBtn[5];
	public PuBuyButton[] buys = new PuBuyButton[5];
	public PowerUps[] shown = new PowerUps[2];
	public PUDownList[] lists = new PUDownList[2];
	public GameObject[] spots = new GameObject[10];
	public ImagesOfCar preview;
	public ConvertTwistersSlider slider;
	public Tutorial tutorial;
	/// <summary>
	/// Counter for At's row of clickable objects, reset at the start of Build so a rebuild gives
	/// the same positions.
	/// </summary>
	int n;

	/// <summary>A saved game with these coins and twisters, picks 0 and 4, and the garage open on car
	/// 0: Jeep (unlocked), Truck (100 coins), Bus (not billable), Police (from the store). Each has
	/// 4, 2, 7 and 6 points (of 8) in its stats.</summary>
	public static GarageScene Load(int coins, int twisters, bool billing = false)
	{
		// Written before the level is built and loaded, so the save is already in place when the
		// scene's components start.
		SecurePlayerPrefs.SetInt("coins", coins);
		SecurePlayerPrefs.SetInt("twisters", twisters);
		// Stored in plain PlayerPrefs, unlike coins and twisters, which go through
		// SecurePlayerPrefs.
		PlayerPrefs.SetInt("startnotw", 1);
		// These statics outlive a test and are not cleared by the base class, so every Load sets
		// them again.
		CarSelection.carNumb = 0;
		Constants.selectedFirstIndex = 0;
		Constants.selectedSecondIndex = 4;
		GarageScene g = new GarageScene();
		// Build runs only when the level loads, so g's fields stay empty until Open. The lambda
		// captures billing for that later call.
		Application.AddLevel("garage", () => g.Build(billing));
		g.Open();
		return g;
	}

	/// <summary>Loads the level; the menu opens the garage once Constants has read the save.</summary>
	public void Open()
	{
		// Root was built inactive. The first frame runs the rest of the scene, then root is
		// switched on and a second frame runs the garage's own components.
		Application.LoadLevel("garage");
		Player.Frame();
		root.SetActive(true);
		Player.Frame();
	}

	/// <summary>
	/// Moves the mouse to the screen point of a world position and holds the left button through
	/// one frame. The button stays down until Release.
	/// </summary>
	public static void Press(Vector3 at)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(at);
		Input.SetMouseButton(0, true);
		Player.Frame();
	}

	/// <summary>
	/// Only objects placed by At are spread out. Others keep their default position, so pressing
	/// one of those may hit whatever sits there.
	/// </summary>
	public static void Press(GameObject button)
	{
		Press(button.transform.position);
	}

	/// <summary>
	/// A Press followed by a Release makes one full click, each taking a frame.
	/// </summary>
	public static void Release()
	{
		Input.SetMouseButton(0, false);
		Player.Frame();
	}

	void Build(bool billing)
	{
		n = 0;
		// The tag lets Camera.main, which Press uses, find this camera. At z = -10 it faces the
		// objects on z = 0.
		GameObject cam = Obj("Main Camera", null);
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();

		// The race, off until one starts, holds the cars: a holder each, the body under it.
		GameObject race = Obj("Race", null);
		// Each SelectCar entry is the holder; the Car component sits on its child Body, and
		// cars[i] keeps that component.
		race.SetActive(false);
		SelectCar sc = race.AddComponent<SelectCar>();
		sc.cars = new Transform[4];
		string[] names = { "Jeep", "Truck", "Bus", "Police" };
		for (int i = 0; i < 4; i++)
		{
			sc.cars[i] = Obj("Car " + i, race.transform).transform;
			// Price is 100 * i: Jeep 0, Truck 100, Bus 200, Police 300. Only the Bus is not
			// billable, only the Jeep starts unlocked, only the Police is bought with twisters,
			// and every car has skin 1 unlocked and set.
			Car car = cars[i] = Obj("Body", sc.cars[i]).AddComponent<Car>();
			car.carID = i;
			car.car_name = names[i];
			car.price = 100 * i;
			car.maxVelocity = 20;
			car.acceleration = 10;
			car.rotate_speed = 35;
			car.jump_power = 30;
			car.isBilable = i != 2;
			car.isCarLocked = i > 0;
			car.buyingForTwisters = i == 3;
			car.missionSecondForCar = "Win level 5";
			car.priceForSkinInTwisters = 2;
			car.isSkin1Unlocked = car.setSkin1 = true;
		}

		// Each counter text gets its shadow through Shadow. Groups 0 to 2 share one object, and
		// group 3 holds the achievements built below.
		Constants cont = Obj("Constants", null).AddComponent<Constants>();
		cont.sc = sc;
		cont.txtNumberOfcoins = Txt("Coins", null);
		cont.txtNumberOfcoinsChild = Shadow(cont.txtNumberOfcoins);
		cont.txtNumberOfTwisters = Txt("Twisters", null);
		cont.txtNumberOfTwistersChild = Shadow(cont.txtNumberOfTwisters);
		cont.music = new List<AudioSource>();
		cont.groupOfAchievements0 = cont.groupOfAchievements1 = cont.groupOfAchievements2 = Obj("Groups", null);
		cont.groupOfAchievements3 = Obj("Group 3", null);
		// Twelve achievements, ids 16 to 27, each of 2 steps.
		for (int id = 16; id < 28; id++)
		{
			AchievementStaticObject a = Obj("Achievement " + id, cont.groupOfAchievements3.transform).AddComponent<AchievementStaticObject>();
			a.id = id;
			a.numberOfSteps = 2;
		}
		Obj("Achievements", null).AddComponent<AchievementUnlock>().cont = cont;

		// Tutorial pieces are shared by every screen. The ten spots lie on y = -5, at x = 0 to 9,
		// away from the clickable row on y = 0.
		tutorial = Obj("Tutorial", null).AddComponent<Tutorial>();
		pointer = Obj("Pointer", null);
		tipLeft = Txt("Tip left", null);
		tipRight = Txt("Tip right", null);
		skip = Txt("Skip", null);
		for (int i = 0; i < 10; i++)
		{
			spots[i] = Obj("Spot " + i, null);
			spots[i].transform.position = new Vector3(i, -5, 0);
		}

		// Everything under root stays inactive until Open switches it on. Both warning panels
		// start hidden, and every purchase component shares the one noMoney object.
		root = Obj("Garage", null);
		root.SetActive(false);
		Transform r = root.transform;
		noMoney = Obj("Out of money", r);
		noMoney.SetActive(false);
		notAvailable = Obj("Not available", r);
		notAvailable.SetActive(false);
		notText = Txt("Text", notAvailable.transform);
		carPanel = Obj("Car panel", r);
		puPanel = Obj("Power-ups", r);
		carName = Txt("Name", r);
		carPrice = Txt("Price", r);
		mission = Txt("Mission", r);
		go = Obj("Go", r);
		buyCar = Btn("Buy", r);
		// Pressed sprites come from Spr alone: no collider and no place in the row, so a click
		// never lands on them.
		GameObject buyCarPressed = Spr("Buy pressed", r);
		paint = Btn("Paint", r);
		GameObject paintPressed = Spr("Paint pressed", r);
		twister = Btn("Buy with twisters", r);
		GameObject twisterPressed = Spr("Twisters pressed", r);
		preview = Obj("Preview", r).AddComponent<ImagesOfCar>();
		preview.images = new Transform[4];
		// One preview transform per car, each with three skin children.
		for (int i = 0; i < 4; i++)
		{
			preview.images[i] = Obj("Car " + i, preview.transform).transform;
			Objs("Skin", preview.images[i], 3);
		}

		// MaximumUpgraded is added while the panel is active, and the panel is hidden afterwards.
		// Its OK button is its only clickable object.
		max = Obj("Maximum upgraded", r);
		MaximumUpgraded mu = max.AddComponent<MaximumUpgraded>();
		mu.btnOKDefault = ok = Btn("OK", max.transform);
		mu.btnOKPressed = Spr("OK pressed", max.transform);
		max.SetActive(false);

		// Per stat: ten slots of two points, and an upgrade button.
		for (int k = 0; k < 4; k++)
		{
			stats[k] = Obj("Stat " + k, carPanel.transform).AddComponent<DrawStat>();
			stats[k].pointsHolder = Obj("Points", stats[k].transform);
			foreach (GameObject slot in Objs("Slot", stats[k].pointsHolder.transform, 10))
			{
				slot.AddComponent<SpriteRenderer>();
				Objs("Point", slot.transform, 2);
			}
			Upgrade up = ups[k] = Btn("Upgrade " + k, carPanel.transform).AddComponent<Upgrade>();
			up.startIndex = k + 1;
			up.btnDefault = Obj("Default", up.transform);
			up.btnPressed = Obj("Pressed", up.transform);
			up.btnDisabled = Obj("Disabled", up.transform);
			up.outOfMoneyContainer = noMoney;
			up.maximumUpgraded = max;
		}
		// Both picked slots and both lists use index 1 and 2, each with five power-up children.
		// Every list entry also gets a "count" text.
		for (int k = 0; k < 2; k++)
		{
			shown[k] = Obj("Picked " + k, carPanel.transform).AddComponent<PowerUps>();
			shown[k].index = k + 1;
			shown[k].powerUps = Objs("Power-up", shown[k].transform, 5);
			lists[k] = Obj("List " + k, carPanel.transform).AddComponent<PUDownList>();
			lists[k].index = k + 1;
			lists[k].pus = new List<GameObject>(Objs("Power-up", lists[k].transform, 5));
			foreach (GameObject p in lists[k].pus) Txt("count", p.transform);
		}

		// The assignment in parentheses keeps showPu as the button object, while sp holds its
		// component.
		ShowPowerups sp = (showPu = Btn("Show power-ups", r)).AddComponent<ShowPowerups>();
		sp.btnPressed = Spr("Pressed", r);
		sp.btnSelected = Obj("Selected", r);
		sp.powerupsProperties = puPanel;
		sp.carProperties = carPanel;
		sp.tutorial = tutorial;
		sp.tutorialBlank = pointer;
		sp.txtLeftForTutorial = tipLeft;
		sp.txtRightForTutorial = tipRight;
		sp.newPosition5 = spots[5];

		// Bomb, magnet, nitro, oil and missile.
		int[] prices = { 80, 40, 60, 70, 150 };
		// Prices follow k, so power-up 1 costs 40 and power-up 4 costs 150.
		for (int k = 0; k < 5; k++)
		{
			PUScreen ps = pus[k] = Obj("Power-up " + k, puPanel.transform).AddComponent<PUScreen>();
			ps.poIndex = k;
			ps.countText = new[] { Txt("Count", ps.transform) };
			// The pick sprite takes a place in the row and gets a Collider rather than a
			// Collider2D.
			GameObject pick = At(Spr("Pick", ps.transform));
			pick.AddComponent<Collider>();
			PuSelectBtn sel = picks[k] = pick.AddComponent<PuSelectBtn>();
			sel.tutorial = tutorial;
			sel.tutorialBlank = pointer;
			sel.txtLeftForTutorial = tipLeft;
			sel.txtRightForTutorial = tipRight;
			sel.newPosition6 = spots[6];
			PuBuyButton buy = buys[k] = Btn("Buy", ps.transform).AddComponent<PuBuyButton>();
			buy.ps = ps;
			buy.price = prices[k];
			buy.btnDefault = Spr("Default", buy.transform);
			buy.btnPressed = Spr("Pressed", buy.transform);
			buy.btnDisabledReleased = Spr("Disabled", buy.transform);
			buy.btnDisabledPressed = Spr("Disabled pressed", buy.transform);
			buy.txtPrice = Txt("Price", buy.transform);
			buy.txtPriceChild = Shadow(buy.txtPrice);
			buy.outOfMoneyContainer = noMoney;
			buy.tutorial = tutorial;
			buy.tutorialBlank = pointer;
			buy.txtForTutorialLeft = tipLeft;
			buy.txtForTutorialRight = tipRight;
			buy.newPosition7 = spots[7];
			buy.newPosition8 = spots[8];
			buy.newPosition9 = spots[9];
			buy.skipTutorial = skip;
		}

		// The skin screen's five tutorial targets come from spots 0 to 4, in the order
		// newPosition2, 21, 22, 3 and 4.
		paintScreen = Obj("Skins", r);
		paintScreen.AddComponent<AudioSource>();
		PimpMyRide pm = paintScreen.AddComponent<PimpMyRide>();
		Transform t = paintScreen.transform;
		pm.btnBuyDefault = skinBuy = Btn("Buy", t);
		pm.btnBuyPressed = Spr("Buy pressed", t);
		pm.btnBackDefault = back = Btn("Back", t);
		pm.btnBackPressed = Spr("Back pressed", t);
		pm.btnGoDefault = skinGo = Btn("Go", t);
		pm.btnGoPressed = Spr("Go pressed", t);
		pm.btnTwisterDefault = skinTwister = Btn("Twisters", t);
		pm.btnTwisterPressed = Spr("Twisters pressed", t);
		pm.leftBtnArrayOfImages = Objs("Left", t, 4);
		pm.middleBtnArrayOfImages = Objs("Middle", t, 4);
		pm.rightBtnArrayOfImages = Objs("Right", t, 4);
		pm.iObject = preview;
		pm.txtPrice = price = Txt("Price", t);
		pm.txtPriceChild = Shadow(price);
		pm.blankScreen = Obj("Blank", r);
		pm.outOfMoneyContainer = noMoney;
		pm.cont = cont;
		pm.tutorial = tutorial;
		pm.tutorialBlank = pointer;
		pm.txtForTutorialLeft = tipLeft;
		pm.txtForTutorialRight = tipRight;
		pm.newPosition2 = spots[0];
		pm.newPosition21 = spots[1];
		pm.newPosition22 = spots[2];
		pm.newPosition3 = spots[3];
		pm.newPosition4 = spots[4];
		Transform row = Obj("Skin buttons", t).transform;
		// Skin prices by k are 0, 50 and 0.
		for (int k = 0; k < 3; k++)
		{
			PimpMyRideButtons b = skins[k] = Btn("Skin " + k, row).AddComponent<PimpMyRideButtons>();
			b.indexOfSkin = k;
			b.price = k == 1 ? 50 : 0;
			b.btnDefault = Spr("Default", b.transform);
			b.btnPressed = Spr("Pressed", b.transform);
			b.pimpMyRideScreen = pm;
			b.lockImage = Obj("Lock", b.transform);
			b.arrayOfBodyImages = Objs("Body", b.transform, 4);
		}
		// Hidden once built, so opening it is left to the paint button's OpenPimpMyRide.
		paintScreen.SetActive(false);

		OpenPimpMyRide open = paint.AddComponent<OpenPimpMyRide>();
		open.btnPaintPressed = paintPressed;
		open.pimpMyRideScreen = paintScreen;
		BuyCar bc = buyCar.AddComponent<BuyCar>();
		bc.btnBuyPressed = buyCarPressed;
		bc.outOfMoneyContainer = noMoney;
		bc.btnPimpMyRideDefault = paint;
		bc.btnPimpMyRidePressed = paintPressed;
		BuyCarWithTwisters bt = twister.AddComponent<BuyCarWithTwisters>();
		bt.policeCar = cars[3];
		bt.btnBuyPressed = twisterPressed;
		bt.outOfMoneyContainer = noMoney;
		bt.btnPimpMyRideDefault = paint;
		bt.btnPimpMyRidePressed = paintPressed;
		bt.notAvailableInCountry = notAvailable;
		bt.txtNotAvailable = notText;
		bt.c = cont;

		// The bar sits at (0, 5), off the button row, with an 8 by 1 collider. Its list of
		// positions starts empty.
		slider = Obj("Bar", r).AddComponent<ConvertTwistersSlider>();
		slider.transform.position = new Vector3(0, 5, 0);
		slider.gameObject.AddComponent<Collider2D>().size = new Vector2(8, 1);
		slider.slider = Obj("Handle", slider.transform).transform;
		slider.txtNumberOfCoins = Txt("Coins", slider.transform);
		slider.txtNumberOfTwisters = Txt("Twisters", slider.transform);
		slider.pos = new List<Vector3>();
		ConvertTwister ct = (convert = Btn("Convert", r)).AddComponent<ConvertTwister>();
		ct.slider = slider;
		ct.btnPressedState = Spr("Convert pressed", r);
		SaveConversion sv = (save = Btn("Save", r)).AddComponent<SaveConversion>();
		sv.slider = slider;
		sv.btnPressed = Spr("Save pressed", r);
		sv.containerOfUpgrades = carPanel;
		sv.powerupsProperties = puPanel;

		// Tiles are built last so every shared panel, text and button exists to assign. Stats map
		// as velocity 0, acceleration 1, rotate 2 and jump 3.
		for (int i = 0; i < 4; i++)
		{
			CarSelection cs = tiles[i] = Btn("Tile " + i, r).AddComponent<CarSelection>();
			cs.numberOfCar = i;
			cs.btnWhiteBackground = Obj("White", cs.transform);
			cs.btnOrangeBackground = Obj("Orange", cs.transform);
			cs.imgLock = Obj("Lock", cs.transform);
			cs.imgGreenLock = Obj("Green lock", cs.transform);
			cs.arrayOfImages = Objs("Image", cs.transform, 3);
			cs.sc = sc;
			cs.cont = cont;
			cs.iocObject = preview;
			cs.carName = carName;
			cs.carPrice = carPrice;
			cs.btnGo = go;
			cs.velocityStat = stats[0];
			cs.accelerationStat = stats[1];
			cs.rotateStat = stats[2];
			cs.jumpStat = stats[3];
			cs.btnBuyCar = buyCar;
			cs.btnBuyCarPressed = buyCarPressed;
			cs.powerupsProperties = puPanel;
			cs.powerupsButton = sp.btnSelected;
			cs.carProperties = carPanel;
			cs.btnPimpMyRideDefault = paint;
			cs.btnPimpMyRidePressed = paintPressed;
			cs.txtMissionForCar = mission;
			cs.txtMissionForCarChild = Shadow(mission);
			cs.btnTwisterDefault = twister;
			cs.btnTwisterPressed = twisterPressed;
			cs.showPowerups = sp;
		}

		// Assigned only here, because tiles[3] exists only after the loop above.
		bt.cs = tiles[3];
		// Without billing, neither the shop nor the police check is built.
		if (!billing) return;
		BuyItems shop = Obj("Shop", r).AddComponent<BuyItems>();
		shop.gameObject.AddComponent<AudioSource>();
		shop.btnBuyTenTwisters = ten = Btn("10", shop.transform);
		shop.btnBuyTenTwistersPressed = Spr("10 pressed", shop.transform);
		shop.btnBuyFiftyTwisters = fifty = Btn("50", shop.transform);
		shop.btnBuyFiftyTwistersPressed = Spr("50 pressed", shop.transform);
		shop.btnBuyHundredTwisters = hundred = Btn("100", shop.transform);
		shop.btnBuyHundredTwistersPressed = Spr("100 pressed", shop.transform);
		shop.btnBuyPoliceCar = police = Btn("Police", shop.transform);
		shop.btnBuyPoliceCarPressed = Spr("Police pressed", shop.transform);
		shop.btnBuyPoliceCarDisabled = policeOff = Obj("Police off", shop.transform);
		shop.policeCar = cars[3];
		shop.cs = tiles[3];
		shop.slider = slider;
		shop.c = cont;
		shop.notAvailableInCountry = notAvailable;
		shop.txtNotAvailable = notText;
		// Shares the twister button and its pressed sprite with BuyCarWithTwisters. Its disabled
		// object starts hidden.
		CheckIfPoliceCarIsBought check = Obj("Police check", r).AddComponent<CheckIfPoliceCarIsBought>();
		check.policeCar = cars[3];
		check.cs = tiles[3];
		check.c = cont;
		check.btnBuyPoliceCar = twister;
		check.btnBuyPoliceCarPressed = twisterPressed;
		check.btnBuyPoliceCarDisabled = bought = Obj("Police bought", r);
		bought.SetActive(false);
	}

	/// <summary>
	/// With a null parent, the object stays at the top of the scene.
	/// </summary>
	static GameObject Obj(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// Names get suffixes " 0" to " count-1". A count of 0 gives an empty array.
	/// </summary>
	static GameObject[] Objs(string name, Transform parent, int count)
	{
		GameObject[] all = new GameObject[count];
		for (int i = 0; i < count; i++) all[i] = Obj(name + " " + i, parent);
		return all;
	}

	static GameObject Spr(string name, Transform parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	/// <summary>A button: a sprite with a collider and a sound, at the next place in the row.</summary>
	GameObject Btn(string name, Transform parent)
	{
		// At places the sprite in the row before the collider is added.
		GameObject go = At(Spr(name, parent));
		go.AddComponent<Collider2D>();
		go.AddComponent<AudioSource>();
		return go;
	}

	GameObject At(GameObject go)
	{
		// Pre-increment means the first call gives x = 2, the next x = 4, and so on. The gap of 2
		// keeps each collider apart.
		go.transform.position = new Vector3(2 * ++n, 0, 0);
		return go;
	}

	/// <summary>A text with its shadow, a text under it.</summary>
	static TextMesh Txt(string name, Transform parent)
	{
		// The shadow must stay child 0, since Shadow reads GetChild(0).
		TextMesh text = Obj(name, parent).AddComponent<TextMesh>();
		Obj("Shadow", text.transform).AddComponent<TextMesh>();
		return text;
	}

	static TextMesh Shadow(TextMesh text)
	{
		return text.transform.GetChild(0).GetComponent<TextMesh>();
	}
}
