// The start. A Unity game starts in its first scene; scenes are not written here, so this plays the
// engine's part and no more: it builds the two levels from the game's own classes, loads the first,
// runs three seconds of frames, shows the saved money and name, and quits, which saves.
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		RegisterLevels();
		Application.LoadLevel(0);
		Player.Frame(150);

		Constants constants = Object.FindObjectsOfType<Constants>()[0];
		System.Console.WriteLine("Coins: " + constants.txtNumberOfcoins.text);
		System.Console.WriteLine("Twisters: " + constants.txtNumberOfTwisters.text);
		System.Console.WriteLine("Player: " + PlayerPrefs.GetString("players_name"));
		Application.Quit();
	}

	/// <summary>Level "loading" (0), which brings up level "game" (1).</summary>
	public static void RegisterLevels()
	{
		Application.AddLevel("loading", () =>
		{
			MainCamera();
			new GameObject("Loading").AddComponent<Loading>();
		});
		Application.AddLevel("game", BuildGame);
	}

	static void BuildGame()
	{
		Camera cam = MainCamera();

		Constants constants = new GameObject("Constants").AddComponent<Constants>();
		constants.txtNumberOfcoins = Text("Coins", constants.transform);
		constants.txtNumberOfcoinsChild = Text("Coins shadow", constants.txtNumberOfcoins.transform);
		constants.txtNumberOfTwisters = Text("Twisters", constants.transform);
		constants.txtNumberOfTwistersChild = Text("Twisters shadow", constants.txtNumberOfTwisters.transform);
		constants.music = new List<AudioSource> { new GameObject("Music").AddComponent<AudioSource>() };

		// The race screen, off until a race starts: SelectCar, its cars, each a holder with the car
		// body (Car) and two wheels under it.
		GameObject race = new GameObject("Race");
		race.SetActive(false);
		SelectCar sc = race.AddComponent<SelectCar>();
		sc.cam = cam;
		Transform lineUp = Child("Cars", race.transform);
		sc.cars = new Transform[3];
		for (int i = 0; i < sc.cars.Length; i++)
		{
			sc.cars[i] = Child("Car " + i, lineUp);
			sc.cars[i].localPosition = new Vector3(0, 0, 47);
			Car car = Child("car_body", sc.cars[i]).gameObject.AddComponent<Car>();
			car.carID = i;
			car.isBilable = i < 2;
			car.isCarLocked = i > 0;
			car.price = 100 * i;
			car.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
			car.gameObject.AddComponent<Collider2D>();
			car.gameObject.AddComponent<AudioSource>();
			car.backWheel = Wheel("Back wheel", car.transform, -0.5f);
			car.frontWheel = Wheel("Front wheel", car.transform, 0.5f);
			car.slider1 = car.gameObject.AddComponent<SliderJoint2D>();
			car.slider2 = car.gameObject.AddComponent<SliderJoint2D>();
			car.skins = new GameObject[] { Child("Skin 1", car.transform).gameObject, Child("Skin 2", car.transform).gameObject, Child("Skin 3", car.transform).gameObject };
		}
		constants.sc = sc;
		constants.carContainer = lineUp;

		// Achievements: three groups of one, and group 3 with all of them.
		GameObject[] groups = new GameObject[4];
		for (int g = 0; g < groups.Length; g++)
		{
			groups[g] = new GameObject("Achievements " + g);
			for (int id = 0; id < 3; id++)
			{
				if (g == 3 || g == id) Achievement(groups[g].transform, id * 10, 1 + id);
			}
		}
		constants.groupOfAchievements0 = groups[0];
		constants.groupOfAchievements1 = groups[1];
		constants.groupOfAchievements2 = groups[2];
		constants.groupOfAchievements3 = groups[3];
		new GameObject("Achievement unlock").AddComponent<AchievementUnlock>().cont = constants;
	}

	static Camera MainCamera()
	{
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0, 0, -10);
		return go.AddComponent<Camera>();
	}

	static Transform Child(string name, Transform parent)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent;
		return t;
	}

	static TextMesh Text(string name, Transform parent)
	{
		return Child(name, parent).gameObject.AddComponent<TextMesh>();
	}

	static Transform Wheel(string name, Transform car, float x)
	{
		Transform wheel = Child(name, car);
		wheel.localPosition = new Vector3(x, -0.5f, 0);
		wheel.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		return wheel;
	}

	static void Achievement(Transform group, int id, int steps)
	{
		AchievementStaticObject a = Child("Achievement " + id, group).gameObject.AddComponent<AchievementStaticObject>();
		a.id = id;
		a.numberOfSteps = steps;
	}
}
