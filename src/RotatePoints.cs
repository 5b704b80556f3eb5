/*
 * Counts airborne flips of the selected car and rewards them. Each frame Update adds the angle the
 * car's right vector turned since the last frame, as long as the spin keeps one sign, and every
 * numberOfDegrees of turn counts a flip that pays coins and shows a short effect. Touching ground
 * clears the counts, and once both flip counts together reach prizeCount in one jump, GivePrize
 * hands out one random power-up. OnEnable needs selectCar assigned, since it takes the car from
 * it.
 */
using UnityEngine;

public class RotatePoints : MonoBehaviour
{
	private int numberOfDegrees = 360;

	public SelectCar selectCar;

	private Car car;

	private Vector3 lastForward;

	public float zRot;

	private float rot;

	public int tmpRightFlip;

	public int tmpBackFlip;

	private bool goingLeft;

	private bool goingRight;

	public GameObject[] particleObject;

	public GameObject[] prizeEffects;

	public int prizeCount = 3;

	/// <summary>
	/// Set by GivePrize so only one prize is given per jump; it is cleared only when OnGround
	/// reports ground.
	/// </summary>
	private bool prized;

	private Camera cam;

	private void Start()
	{
		cam = transform.root.GetComponentInChildren<Camera>();
	}

	private void OnEnable()
	{
		car = selectCar.cars[CarSelection.carNumb].GetChild(0).GetComponent<Car>();
		zRot = 0f;
		tmpRightFlip = 0;
		tmpBackFlip = 0;
		// Levels 10 and 15 need two full turns, 720 degrees, per counted flip; the others one.
		numberOfDegrees = 360;
		if (Constants.currentPlayingLevel == 10 || Constants.currentPlayingLevel == 15)
		{
			numberOfDegrees = 720;
		}
	}

	private void Update()
	{
		if (OnGround())
		{
			tmpBackFlip = 0;
			tmpRightFlip = 0;
			zRot = 0f;
			prized = false;
		}
		// While the car is hit, no angle is added but lastForward still updates below, so turning
		// during a hit is never counted later.
		if (!car.isHited)
		{
			// The 0.5 threshold ignores small wobble. The other direction's flag must be clear, so
			// a spin reversal falls to the else branch and drops the partial angle.
			if (car.rigidbody2D.angularVelocity > 0.5f && !goingLeft)
			{
				zRot += Vector3.Angle(lastForward, car.transform.right);
				if (zRot > numberOfDegrees)
				{
					zRot -= numberOfDegrees;
					tmpBackFlip++;
					if (tmpBackFlip - 1 < particleObject.Length)
					{
						// Coins grow with the flip count: 1, 2, 3 and 4 flips pay 5, 10, 20 and
						// 35.
						Constants.coins += (tmpBackFlip * (tmpBackFlip - 1) / 2 + 1) * 5;
						GameObject effect = Object.Instantiate(particleObject[tmpBackFlip - 1], new Vector3(car.transform.position.x, car.transform.position.y, -30f), car.transform.rotation) as GameObject;
						// Parenting to the camera keeps the effect with the camera as it follows;
						// the effect is destroyed after one second.
						effect.transform.parent = cam.transform;
						effect.SetActive(true);
						Object.Destroy(effect, 1f);
					}
					else
					{
						// Flips beyond the number of effects are paid and shown as if the count
						// equalled particleObject.Length.
						Constants.coins += (particleObject.Length * (particleObject.Length - 1) / 2 + 1) * 5;
						GameObject effect = Object.Instantiate(particleObject[particleObject.Length - 1], new Vector3(car.transform.position.x, car.transform.position.y, -30f), particleObject[particleObject.Length - 1].transform.rotation) as GameObject;
						effect.transform.parent = cam.transform;
						effect.SetActive(true);
						Object.Destroy(effect, 1f);
					}
				}
				goingRight = true;
			}
			else if (car.rigidbody2D.angularVelocity < -0.5f && !goingRight)
			{
				zRot += Vector3.Angle(lastForward, car.transform.right);
				if (zRot > numberOfDegrees)
				{
					zRot -= numberOfDegrees;
					tmpRightFlip++;
					if (tmpRightFlip - 1 < particleObject.Length)
					{
						Constants.coins += (tmpRightFlip * (tmpRightFlip - 1) / 2 + 1) * 5;
						GameObject effect = Object.Instantiate(particleObject[tmpRightFlip - 1], new Vector3(car.transform.position.x, car.transform.position.y, -30f), particleObject[tmpRightFlip - 1].transform.rotation) as GameObject;
						effect.transform.parent = cam.transform;
						effect.SetActive(true);
						Object.Destroy(effect, 1f);
					}
					else
					{
						Constants.coins += (particleObject.Length * (particleObject.Length - 1) / 2 + 1) * 5;
						GameObject effect = Object.Instantiate(particleObject[particleObject.Length - 1], new Vector3(car.transform.position.x, car.transform.position.y, -30f), particleObject[particleObject.Length - 1].transform.rotation) as GameObject;
						effect.transform.parent = cam.transform;
						effect.SetActive(true);
						Object.Destroy(effect, 1f);
					}
				}
				goingLeft = true;
			}
			else
			{
				zRot = 0f;
				goingLeft = false;
				goingRight = false;
			}
		}
		lastForward = car.transform.right;
		// Flip counts are not reset after a prize, so prized is what stops a payout every frame
		// until the car lands.
		if (prized || tmpBackFlip + tmpRightFlip < prizeCount)
		{
			return;
		}
		GivePrize();
	}

	private bool OnGround()
	{
		// Each wheel casts one unit straight down against the Ground layer only. An unfilled
		// result keeps a zero point, so a nonzero first point means ground under that wheel, and
		// either wheel is enough.
		RaycastHit2D[] frontWheelcast = new RaycastHit2D[2];
		RaycastHit2D[] backWheelcast = new RaycastHit2D[2];
		Physics2D.LinecastNonAlloc(car.frontWheel.transform.position, car.frontWheel.transform.position - Vector3.up * 1f, frontWheelcast, 1 << LayerMask.NameToLayer("Ground"));
		Physics2D.LinecastNonAlloc(car.backWheel.transform.position, car.backWheel.transform.position - Vector3.up * 1f, backWheelcast, 1 << LayerMask.NameToLayer("Ground"));
		if (frontWheelcast[0].point != Vector2.zero || backWheelcast[0].point != Vector2.zero)
		{
			return true;
		}
		return false;
	}

	private void GivePrize()
	{
		// Integer Random.Range excludes the upper bound, giving 0 to 3, so prizeEffects must hold
		// at least four entries in the switch's order.
		int prizeType = Random.Range(0, 4);
		switch (prizeType)
		{
		case 0:
			Missle.count++;
			PlayerPrefs.SetInt("missleNumb", Missle.count);
			break;
		case 1:
			Bomb.count++;
			PlayerPrefs.SetInt("bombNumb", Bomb.count);
			break;
		case 2:
			Oil.count++;
			PlayerPrefs.SetInt("oilNumb", Oil.count);
			break;
		case 3:
			Nitro.count++;
			PlayerPrefs.SetInt("nitroNumb", Nitro.count);
			break;
		}
		GameObject effect = Object.Instantiate(prizeEffects[prizeType], new Vector3(car.transform.position.x, car.transform.position.y, -30f), particleObject[particleObject.Length - 1].transform.rotation) as GameObject;
		effect.transform.parent = cam.transform;
		effect.SetActive(true);
		Object.Destroy(effect, 1f);
		// OnEnable is called directly on every Caster under the same root after the count changes.
		Caster[] casters = transform.root.GetComponentsInChildren<Caster>();
		for (int i = 0; i < casters.Length; i++)
		{
			casters[i].OnEnable();
		}
		prized = true;
	}
}
