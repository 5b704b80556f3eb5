/*
 * Switches which of the cars is driven by the player. Set, run on enable, turns physics on for all
 * cars and gives the car at CarSelection.carNumb the player layer, Score, camera, minimap and
 * controls, then hides four other random cars and their pins. Reset reverses the player setup,
 * returns every car to its start pose as an opponent, and reloads the current scene. Disabling the
 * object or pressing R triggers it.
 */
using UnityEngine;

public class SelectCar : MonoBehaviour
{
	/// <summary>
	/// The first child of each entry is the car body, which carries Car, Rigidbody2D and the
	/// collider.
	/// </summary>
	public Transform[] cars;

	private Vector3[] startPos;

	public Transform playerPin;

	public MobileControl left;

	public MobileControl right;

	public Camera cam;

	private void Start()
	{
		startPos = new Vector3[cars.Length];
		for (int i = 0; i < cars.Length; i++)
		{
			// Local position of each car body, restored by Reset.
			startPos[i] = cars[i].GetChild(0).localPosition;
		}
	}

	private void OnDisable()
	{
		for (int i = 0; i < cars.Length; i++)
		{
			for (int j = 0; j < cars[i].GetChild(0).childCount; j++)
			{
				if (cars[i].GetChild(0).GetChild(j).GetComponent<Rigidbody2D>())
				{
					cars[i].GetChild(0).GetChild(j).GetComponent<Rigidbody2D>().isKinematic = true;
				}
			}
		}
		Reset();
	}

	public void Reset()
	{
		// startPos is null until Start has run; in that case only the scene reload happens.
		if (startPos != null)
		{
			for (int i = 0; i < cars.Length; i++)
			{
				cars[i].GetChild(0).rigidbody2D.velocity = Vector2.zero;
				cars[i].GetChild(0).rigidbody2D.isKinematic = true;
				cars[i].GetChild(0).localPosition = startPos[i];
				cars[i].GetChild(0).localEulerAngles = Vector3.zero;
				cars[i].GetChild(0).gameObject.layer = LayerMask.NameToLayer("oponent");
			}
			Object.Destroy(cars[CarSelection.carNumb].GetChild(0).gameObject.GetComponent<Score>());
			cars[CarSelection.carNumb].GetChild(0).gameObject.AddComponent<EnemyAI>();
			cars[CarSelection.carNumb].GetChild(0).GetComponent<Car>().isAi = true;
			playerPin.parent.ActivateChildren();
			cars[CarSelection.carNumb].GetChild(0).GetComponent<PositioningScript>().enabled = false;
			cars[CarSelection.carNumb].localPosition = new Vector3(cars[CarSelection.carNumb].localPosition.x, cars[CarSelection.carNumb].localPosition.y, 47f);
		}
		Application.LoadLevel(Application.loadedLevel);
	}

	private void OnEnable()
	{
		Set();
		OpenScreensAfterRestart.openScreens = 1;
	}

	public void Set()
	{
		for (int i = 0; i < cars.Length; i++)
		{
			cars[i].GetChild(0).collider2D.enabled = true;
			cars[i].GetChild(0).GetComponent<Car>().enabled = true;
			cars[i].GetChild(0).rigidbody2D.isKinematic = false;
			for (int j = 0; j < cars[i].GetChild(0).childCount; j++)
			{
				if (cars[i].GetChild(0).GetChild(j).GetComponent<Rigidbody2D>())
				{
					cars[i].GetChild(0).GetChild(j).GetComponent<Rigidbody2D>().isKinematic = false;
				}
			}
		}
		cars[CarSelection.carNumb].GetChild(0).gameObject.layer = LayerMask.NameToLayer("player");
		// Score goes only on the player's body, so only the player collects coins.
		cars[CarSelection.carNumb].GetChild(0).gameObject.AddComponent<Score>();
		Object.Destroy(cars[CarSelection.carNumb].GetChild(0).GetComponent<EnemyAI>());
		Object.Destroy(cars[CarSelection.carNumb].GetChild(0).GetComponent<AICaster>());
		cam.GetComponent<camera_movement>().car = cars[CarSelection.carNumb].GetChild(0).transform;
		playerPin.GetComponent<MiniMap>().car = cars[CarSelection.carNumb].GetChild(0).GetComponent<Car>();
		cars[CarSelection.carNumb].GetChild(0).GetComponent<Car>().isAi = false;
		left.ctrl = cars[CarSelection.carNumb].GetChild(0).GetComponent<Car>();
		right.ctrl = cars[CarSelection.carNumb].GetChild(0).GetComponent<Car>();
		foreach (MiniMap pin in playerPin.parent.GetAllComponentsInChildren<MiniMap>())
		{
			// Hides the one other pin already tracking the player's car, leaving playerPin as its
			// only marker.
			if (pin.car == cars[CarSelection.carNumb].GetChild(0).GetComponent<Car>() && pin != playerPin.GetComponent<MiniMap>())
			{
				pin.gameObject.SetActive(false);
				break;
			}
		}
		cars[CarSelection.carNumb].GetChild(0).GetComponent<PositioningScript>().enabled = true;
		cars[CarSelection.carNumb].localPosition = new Vector3(cars[CarSelection.carNumb].localPosition.x, cars[CarSelection.carNumb].localPosition.y, 40f);
		cars[CarSelection.carNumb].GetChild(0).GetComponent<Car>().SetControl(clicked: false, leftOrRight: false);
		cars[CarSelection.carNumb].GetChild(0).GetComponent<Car>().SetControl(clicked: false, leftOrRight: true);
		int randomCar = Random.Range(0, cars.Length);
		// Deactivates four distinct cars other than the player. A deactivated car fails the loop
		// test, so it is never picked twice. This needs at least four other active cars, or the
		// while loop never ends.
		for (int j = 0; j < 4; j++)
		{
			while (!cars[randomCar].gameObject.activeSelf || randomCar == CarSelection.carNumb)
			{
				randomCar = Random.Range(0, cars.Length);
			}
			cars[randomCar].gameObject.SetActive(false);
		}
		foreach (MiniMap pin in playerPin.parent.GetAllComponentsInChildren<MiniMap>())
		{
			// Pins whose car's parent is now inactive are hidden, so the minimap shows only the
			// cars still in play.
			if (!pin.car.transform.parent.gameObject.activeSelf)
			{
				pin.gameObject.SetActive(false);
			}
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.R))
		{
			Reset();
			Set();
		}
	}
}
