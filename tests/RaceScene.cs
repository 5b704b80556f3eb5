// The level "game" with the level screen and the race screen, both off at the load until
// OpenScreensAfterRestart opens the one of openScreens (0: levels, 1: race) at frame 51.
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the whole "game" level in code, with a new instance on each load: a main camera with
/// achievements, an inactive prefab root, the level screen and the race screen, all wired into the
/// game's components through their public fields.
/// </summary>
class RaceScene
{
	/// <summary>The scene of the last load, as a restart builds it again.</summary>
	public static RaceScene Now;

	public GameObject levelScreen, race, go, page, close, boom;
	public GameObject[] marks = new GameObject[4]; // mission 1 done, not done, mission 2 done, not done
	public TextMesh[] texts = new TextMesh[6]; // best rank, best time, coins, title, missions
	public TextMesh place;
	public LevelSelection[] buttons = new LevelSelection[16];
	/// <summary>
	/// The same arrays are handed to ChosenLevel and to every LevelSelection, so all of them see
	/// the objects the constructor fills in.
	/// </summary>
	public Transform[] tracks = new Transform[16], backs = new Transform[12];
	public Camera cam;
	public SelectCar sc;
	/// <summary>
	/// cars[i] has carID i, its pin is pins[i + 1] and its holder is sc.cars[i].
	/// </summary>
	public Car[] cars = new Car[9];
	public MiniMap[] pins = new MiniMap[10]; // the player's, then one a car
	public MobileControl left, right;
	public Caster[] casters = new Caster[5]; // missile, bomb, oil, nitro, magnet
	public AudioSource[] starts = new AudioSource[3];
	public MissionObject mission;

	/// <summary>
	/// Reads CarSelection.carNumb on each call, so it follows whatever Load set.
	/// </summary>
	public Car Mine { get { return cars[CarSelection.carNumb]; } }
	/// <summary>
	/// Recomputed on each call, so cars whose holders the race has switched off are left out.
	/// </summary>
	public Car[] Rivals { get { return cars.Where(c => c.gameObject.activeInHierarchy && c != Mine).ToArray(); } }

	/// <summary>Loads the level; the race is on level lvl with car number car.</summary>
	public static RaceScene Load(int screen, int lvl = 0, int car = 0)
	{
		// The statics are set before the level loads because the scene's components read them
		// while it is built and started.
		OpenScreensAfterRestart.openScreens = screen;
		// The level screen gets -1, so no level is passed in; the race screen takes lvl.
		LevelSelection.chosenLevelID = screen == 0 ? -1 : lvl;
		Constants.currentPlayingLevel = lvl;
		CarSelection.carNumb = car;
		// The pages sit 12 apart, so one page move is a shift of 12 along x.
		ButtonMove.movement = new Vector3(-12, 0, 0);
		// The fixed balances, power-up counts and seed give every load the same starting state and
		// the same random draws.
		Constants.coins = 0;
		Missle.count = Bomb.count = Oil.count = Nitro.count = 3;
		Magneto.count = 0;
		Random.seed = 1;
		// With the builder registered, every load of "game", including a restart from inside the
		// scene, sets Now to a new scene.
		Application.AddLevel("game", () => Now = new RaceScene());
		Application.LoadLevel("game");
		return Now;
	}

	/// <summary>Loads the level and runs it into the race.</summary>
	public static RaceScene Race(int lvl = 0, int car = 0)
	{
		// 52 frames is one frame past the opening at frame 51, so the race has run its first
		// frame.
		Load(1, lvl, car);
		UnityEngine.Player.Frame(52);
		return Now;
	}

	/// <summary>A coin on the track, at the player's depth.</summary>
	public GameObject Coin(float x, float y)
	{
		// Built under the race screen, so x and y are relative to it.
		GameObject c = Obj("Coin", race.transform, x, y, 40);
		c.tag = "coin";
		c.AddComponent<Collider2D>().isTrigger = true;
		c.AddComponent<CoinScript>();
		c.AddComponent<AudioSource>();
		return c;
	}

	/// <summary>
	/// Every object in the scene is made here; a null parent makes a root object, and the position
	/// is local to the parent.
	/// </summary>
	public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Makes a clickable sprite: the collider takes clicks and the audio source plays its sound.
	/// </summary>
	static GameObject Button(string name, Transform parent, float x, float y)
	{
		GameObject g = Obj(name, parent, x, y);
		g.AddComponent<SpriteRenderer>();
		g.AddComponent<Collider2D>();
		g.AddComponent<AudioSource>();
		return g;
	}

	/// <summary>
	/// Adds a child sprite that serves as the button's pressed state.
	/// </summary>
	static GameObject Pressed(GameObject button)
	{
		return Obj("Pressed", button.transform).AddComponent<SpriteRenderer>().gameObject;
	}

	/// <summary>
	/// Deactivates and returns the object, so hidden parts can be built in one expression.
	/// </summary>
	static GameObject Off(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// The constructor is private, so only the builder registered in Load makes a scene.
	/// </summary>
	RaceScene()
	{
		// Tagged MainCamera so that Camera.main finds this camera and not the race camera.
		GameObject main = Obj("Main Camera", null, 0, 0, -10);
		main.tag = "MainCamera";
		main.AddComponent<Camera>();
		main.AddComponent<AudioSource>();
		main.AddComponent<AchievementUnlock>();
		// Adds achievements 5 to 11, each of nine steps.
		for (int id = 5; id < 12; id++)
		{
			AchievementStaticObject a = Obj("Achievement", main.transform).AddComponent<AchievementStaticObject>();
			a.id = id;
			a.numberOfSteps = 9;
		}
		// The prefab root is inactive, so the explosion, abilities and effects under it do not act
		// where they sit.
		GameObject prefabs = Off(Obj("Prefabs", null));
		boom = Off(Obj("Boom", prefabs.transform));
		boom.AddComponent<AudioSource>();

		// The level screen: two pages of level buttons, the records of the chosen level and the page button.
		levelScreen = Off(Obj("Levels", null));
		Transform ls = levelScreen.transform;
		// Page 2 sits 12 units right of page 1.
		Transform[] pages = { Obj("Page 1", ls).transform, Obj("Page 2", ls, 12).transform };
		// The six texts and four marks are shared by all sixteen level buttons, which write the
		// chosen level's records into them.
		for (int i = 0; i < 6; i++) texts[i] = Obj("Text", ls).AddComponent<TextMesh>();
		for (int i = 0; i < 4; i++) marks[i] = Obj("Mission", ls);
		go = Obj("Go", ls);
		page = Obj("Page", ls, 0, -3);
		page.AddComponent<Collider2D>();
		ButtonMove move = page.AddComponent<ButtonMove>();
		move.levelC1 = pages[0];
		move.levelC2 = pages[1];

		// The race screen: the chosen track, the line-up, the controls, the minimap and the power-ups.
		race = Off(Obj("Race", null));
		// ChosenLevel gets tracks and backs, the arrays filled in below.
		Transform r = race.transform;
		ChosenLevel chosen = race.AddComponent<ChosenLevel>();
		chosen.levels = tracks;
		chosen.backgrounds = backs;
		sc = race.AddComponent<SelectCar>();
		PlayOnStartSound sounds = race.AddComponent<PlayOnStartSound>();
		// Three start sounds sit on the race object and are passed to PlayOnStartSound as a list.
		for (int i = 0; i < 3; i++) starts[i] = race.AddComponent<AudioSource>();
		sounds.startSounds = starts.ToList();
		sounds.sc = sc;
		GameObject ground = Obj("Ground", r, 500, -1);
		// The ground is on layer 8, with a collider 2000 units wide around x 500.
		ground.layer = 8;
		ground.AddComponent<Collider2D>().size = new Vector2(2000, 1);
		cam = Obj("Race camera", r, 0, 0, -10).AddComponent<Camera>();
		cam.gameObject.AddComponent<camera_movement>();
		sc.cam = cam;
		GameObject start = Obj("Start", r), finish = Obj("Finish", r);
		Transform map = Obj("Map", r).transform;
		place = Obj("Place", r).AddComponent<TextMesh>();
		Obj("Shadow", place.transform).AddComponent<TextMesh>();

		for (int i = 0; i < 16; i++)
		{
			tracks[i] = Off(Obj("Track " + i, r)).transform;
			LevelObject lo = tracks[i].gameObject.AddComponent<LevelObject>();
			lo.levelObjectID = i;
			// The title is lower case; the level screen shows it in capitals.
			lo.levelTitle = "track " + i;
			lo.mission1 = lo.mission2 = "";
			lo.startObject = start;
			lo.finishObject = finish;
			lo.startObjectPositionLevel = tracks[i];
			lo.finishObjectPositionLevel = Obj("End", tracks[i], 1000).transform;
			lo.pinContainer = map;
			// Only tracks 0 to 11 get a background.
			if (i < 12) backs[i] = Off(Obj("Background", r)).transform;

			// Levels 0 to 8 go on page 1 and levels 9 to 15 on page 2, at x = i % 9 - 4, so level
			// 9 lands on page 2 at x -4.
			GameObject b = Obj("Level " + i, pages[i / 9], i % 9 - 4, 2);
			b.AddComponent<Collider2D>();
			b.AddComponent<AudioSource>();
			LevelSelection s = buttons[i] = b.AddComponent<LevelSelection>();
			s.levelID = i;
			s.levels = tracks;
			s.levelC1 = pages[0];
			s.levelC2 = pages[1];
			// Points each button at the other page: level 3 gets page 2 and level 9 gets page 1.
			s.groupOfButtons = pages[1 - i / 9];
			s.txtBestRank = texts[0];
			s.txtBestTime = texts[1];
			s.txtCoinsPicked = texts[2];
			s.txtTitle = texts[3];
			// Each mission's text and its child text are the same TextMesh.
			s.txtMission1 = s.txtMission1Child = texts[4];
			s.txtMission2 = s.txtMission2Child = texts[5];
			s.mission1ImageDone = marks[0];
			s.mission1ImageNotDone = marks[1];
			s.mission2ImageDone = marks[2];
			s.mission2ImageNotDone = marks[3];
			s.btnGo = go;
			s.btnLevelDefault = Obj("Default", b.transform);
			s.btnLevelActive = Obj("Active", b.transform);
			s.imgLock = Obj("Lock", b.transform);
			s.starsArray = new GameObject[3];
			// The stars start hidden, and the level screen turns on as many as were earned.
			for (int j = 0; j < 3; j++) s.starsArray[j] = Off(Obj("Star", b.transform));
		}

		left = Button("Brake", r, -6, -4).AddComponent<MobileControl>();
		right = Button("Gas", r, 6, -4).AddComponent<MobileControl>();
		// Only the brake button has isLeft set, and only the gas button has pitching set.
		left.isLeft = right.pitching = true;
		// Each control holds a reference to the other button.
		left.otherButton = right.gameObject;
		right.otherButton = left.gameObject;
		left.btnPressedState = Pressed(left.gameObject);
		right.btnPressedState = Pressed(right.gameObject);
		sc.left = left;
		sc.right = right;
		// One pair of rotate arrows is shared by every car.
		GameObject arrowL = Off(Obj("Arrow", r)), arrowR = Off(Obj("Arrow", r));
		close = Button("Close", r, 0, -4);
		CloseWindow closing = close.AddComponent<CloseWindow>();
		closing.windowToClose = race;
		closing.pressedState = Pressed(close);

		// The minimap runs from x -4 to 4 at y 4.
		Transform mapStart = Obj("Map start", map, -4, 4).transform, mapEnd = Obj("Map end", map, 4, 4).transform;
		Transform line = Obj("Cars", r).transform;
		line.gameObject.AddComponent<RandomSound>();
		line.gameObject.AddComponent<AudioSource>();
		line.gameObject.AddComponent<AudioSource>();
		sc.cars = new Transform[9];
		// Ten pins serve nine cars: pin 0 gets no car here, and pins 1 to 9 follow cars 0 to 8.
		for (int i = 0; i < 10; i++)
		{
			MiniMap pin = pins[i] = Obj("Pin", map).AddComponent<MiniMap>();
			pin.startFlag = start.transform;
			pin.finishFlag = finish.transform;
			pin.miniMapStartFlag = mapStart;
			pin.miniMapFinishFlag = mapEnd;
			if (i == 0) continue;
			// A holder with the engine sound, the car body, its skin and two wheels.
			Transform h = sc.cars[i - 1] = Obj("Car " + i, line, 6 * i - 6, 0, 47).transform;
			// Holder i sits at x 6*i - 6 and z 47, so car 0 starts at x 0 and car 1 at x 6.
			h.gameObject.AddComponent<MotorEngine>();
			h.gameObject.AddComponent<AudioSource>();
			GameObject body = Obj("car_body", h);
			// Every body starts on layer 10 with EnemyAI; the race moves the player's body to
			// layer 9 and swaps its EnemyAI for Score.
			body.layer = 10;
			body.AddComponent<Rigidbody2D>();
			body.AddComponent<Collider2D>();
			body.AddComponent<AudioSource>();
			body.AddComponent<EnemyAI>();
			Car c = pin.car = cars[i - 1] = body.AddComponent<Car>();
			c.carID = i - 1;
			c.fixedCar = false;
			c.acceleration = 5;
			c.maxVelocity = 10;
			c.skins = new[] { Obj("Skin", body.transform) };
			c.backWheel = Obj("Wheel", body.transform, -0.4f, -0.5f).AddComponent<Rigidbody2D>().transform;
			c.frontWheel = Obj("Wheel", body.transform, 0.4f, -0.5f).AddComponent<Rigidbody2D>().transform;
			// One joint serves as both sliders.
			c.slider1 = c.slider2 = body.AddComponent<SliderJoint2D>();
			c.rotateArrowLeft = arrowL;
			c.rotateArrowRight = arrowR;
			// Every car points at the same gas and brake buttons and their pressed states.
			c.btnFront = right.gameObject;
			c.btnFrontPressed = right.btnPressedState;
			c.btnBack = left.gameObject;
			c.btnBackPressed = left.btnPressedState;
			PositioningScript ps = body.AddComponent<PositioningScript>();
			ps.enabled = false;
			ps.cam = map.gameObject;
			ps.positionText = place;
		}
		sc.playerPin = pins[0].transform;

		mission = Obj("Mission", r).AddComponent<MissionObject>();
		mission.fillBar = Obj("Fill", mission.transform).transform;
		// Sets up mission 2, which unlocks cars 1, 2 and 3.
		mission.missionIndex = 2;
		mission.unlockCarIndexs = new[] { 1, 2, 3 };
		mission.sc = sc;
		mission.particleObject = boom;
		mission.positionOfParticle = mission.gameObject;

		GameObject[] abilities = new GameObject[5];
		// Five casters stand in a row at y 4, from x -4 to 4 in steps of 2, each holding its own
		// ability under the prefab root.
		for (int i = 0; i < 5; i++)
		{
			abilities[i] = Obj("Ability", prefabs.transform);
			Caster k = casters[i] = Button("Caster", r, 2 * i - 4, 4).AddComponent<Caster>();
			k.ability = abilities[i];
			k.selectCar = sc;
			k.countText = Obj("Count", k.transform).AddComponent<TextMesh>();
			k.scrollBar = Obj("Bar", k.transform).transform;
			k.bglBar = Obj("Bar back", k.transform).transform;
		}
		// The missile and the bomb share the boom explosion, and nitro gets a maxNitroTime of 1.
		abilities[0].AddComponent<Missle>().particleExplosion = new[] { boom };
		abilities[1].AddComponent<Bomb>().particleExplosion = new[] { boom };
		abilities[2].AddComponent<Oil>();
		abilities[3].AddComponent<Nitro>().maxNitroTime = 1;
		abilities[4].AddComponent<Magneto>();
		// Missile, bomb and oil get trigger colliders, and oil's is widened to 3 by 1.
		for (int i = 0; i < 3; i++) abilities[i].AddComponent<Collider2D>().isTrigger = true;
		abilities[2].collider2D.size = new Vector2(3, 1);
		// Only the missile caster reports to the mission.
		CastMissionControler cast = casters[0].gameObject.AddComponent<CastMissionControler>();
		cast.mission = mission;

		RotatePoints flips = Obj("Flips", r).AddComponent<RotatePoints>();
		flips.selectCar = sc;
		// Three flip particles and four prize effects, all placed under the prefab root.
		flips.particleObject = new GameObject[3];
		flips.prizeEffects = new GameObject[4];
		for (int i = 0; i < 3; i++) flips.particleObject[i] = Obj("Flip", prefabs.transform);
		for (int i = 0; i < 4; i++) flips.prizeEffects[i] = Obj("Prize", prefabs.transform);

		// Added last, once every screen exists; the two arrays are indexed alike, with entry 0
		// pairing levelScreen with race and entry 1 the reverse.
		OpenScreensAfterRestart open = main.AddComponent<OpenScreensAfterRestart>();
		open.showScreens = new[] { levelScreen, race };
		open.hideScreens = new[] { race, levelScreen };
	}
}
