/*
 * Drives a 2D car, player or AI, from two inputs set through SetControl. While fixedCar is set,
 * FixedUpdate freezes the body. On the ground one input pushes the car forward or back, and both
 * inputs together make it jump by lowering the wheel slider limits and adding upward force. In the
 * air, the side pressed first decides which way torque turns it. Linecasts down from both wheels
 * decide onGround each step, and a slow car off the ground enters a reset that torques it over
 * after half a second.
 */
using UnityEngine;

public class Car : MonoBehaviour {

	public Transform backWheel, frontWheel;
	public bool fixedCar = true;
	public bool isAi = true;
	public bool onGround = true;
	public float rotate_speed = 10f;
	public float jump_power = 10f;
	public float velocity = 0.1f;
	public float maxVelocity = 400f;
	public int weight = 1;
	public float acceleration = 10f;
	public string car_name = "Car name";
	public string car_description = "Car description";
	public float groundRayLenght = 0.5f;
	[HideInInspector]
	public bool isHited;
	private float hitTimer;
	
	private bool isJumping;
	[HideInInspector]
	public bool isRotatingLeft, isRotatingRight;
	private bool isOnBack;
	private float waitToReset = 0.5f;
	
	public SliderJoint2D slider1, slider2;
	private JointTranslationLimits2D newLimits;
	private JointTranslationLimits2D oldLimits;
	public float resetForce = -400f;
	private bool clickedLeft, clickedLeftDown, clickedRight, clickedRightDown, isReset, isReseting;
		
	public int price;
	public int priceForSkinInTwisters;
	public float velocityDefault;
	public int velocityPoints;
	public float accelerationDefault;
	public int accelerationPoints;
	public float jumpPowerDefault;
	public int jumpPowerPonts;
	public float rotateSpeedDefault;
	public int rotateSpeedPoints;
	public bool isCarLocked;
	public bool isBilable;
	public int carID;
	public string missionSecondForCar;
	public int skin;
	public GameObject[] skins;
	public int [] boughtSkins;
	public bool isSkin1Unlocked;
	public bool isSkin2Unlocked;
	public bool isSkin3Unlocked;
	public bool setSkin1;
	public bool setSkin2;
	public bool setSkin3;
	public bool buyingForTwisters;
	
	//rotateArrows
	public GameObject rotateArrowLeft, rotateArrowRight;
	
	//btnFront
	public GameObject btnFront, btnFrontPressed;
	
	//btnBack
	public GameObject btnBack, btnBackPressed;
	
	void OnEnable () {
		// Only the car at the selected index of the SelectCar component three parents up chooses a
		// skin. A later set flag wins, so setSkin1 and setSkin3 both true give skin 2.
		if(transform == transform.parent.parent.parent.GetComponent<SelectCar>().cars[CarSelection.carNumb].GetChild(0)) {
			//skins
			foreach(GameObject tmpGO in skins)
				tmpGO.SetActive(false);
			
			if(setSkin1)
				skin = 0;
			if(setSkin2)
				skin = 1;
			if(setSkin3)
				skin = 2;
			
			skins[skin].SetActive(true);
		}
	}
	
	// Use this for initialization
	void Start () {
		oldLimits = slider1.limits;
		// Jump limits are the resting limits shifted by -0.2 at both ends, so min 0 and max 0.5
		// become -0.2 and 0.3. StopJumping restores the saved limits.
		newLimits.max = slider1.limits.max - 0.2f;
		newLimits.min = slider1.limits.min - 0.2f;
		Constants.score = 0;
	}
	
	void FixedUpdate() {
		if(isHited) {
			hitTimer += Time.deltaTime;
		}

		if(fixedCar) {
			// Zeroing both velocities each step holds the car in place while it stays simulated.
			rigidbody2D.velocity *= 0;
			rigidbody2D.angularVelocity *= 0;
		} else {
		
			velocity = transform.rigidbody2D.velocity.x;
			
			if(!isReseting) {
				Vector2 force = Vector2.zero;
				// Both inputs on the ground start a jump whose upward force lasts 0.1 s; the
				// rotate arrows hide after 2 s.
				if(clickedLeft && clickedRight && onGround && ! isJumping) {
					if (!isAi) {
						rotateArrowLeft.SetActive(true);
						rotateArrowRight.SetActive(true);
						
						btnFront.renderer.enabled = false;
						btnFrontPressed.renderer.enabled = false;
						btnBack.renderer.enabled = false;
						btnBackPressed.renderer.enabled = false;
					}
					isJumping = true;	
					audio.Play();
					slider1.limits = newLimits;
					slider2.limits = newLimits;
					Invoke("StopJumping", 0.1f);
					Invoke("HideArrows", 2);
				} else if(onGround) {
					isRotatingLeft = false;
					isRotatingRight = false;
					
					if(!isAi) {
						if(rotateArrowLeft.activeSelf && rotateArrowRight.activeSelf)
							HideArrows();
					}
						
					if(clickedRight) {
						force = transform.right;
						if(transform.rigidbody2D.velocity.x < maxVelocity)
							transform.rigidbody2D.AddForce(force*acceleration);
					}
					if(clickedLeft) {
						// Reverse uses half the push and half the speed limit, so a maxVelocity of
						// 400 allows only -200 backward.
						force = -transform.right/2;
						if(transform.rigidbody2D.velocity.x > -maxVelocity/2)
							transform.rigidbody2D.AddForce(force*acceleration);
					}
				} else {
					if (!isAi) {
						rotateArrowLeft.SetActive(true);
						rotateArrowRight.SetActive(true);
						
						btnFront.renderer.enabled = false;
						btnFrontPressed.renderer.enabled = false;
						btnBack.renderer.enabled = false;
						btnBackPressed.renderer.enabled = false;
					}
					
					// The Down flags are true only in the step a press arrived. Rotation direction
					// is therefore latched by the side pressed first and held until the car lands.
					if(clickedLeftDown) {
						isRotatingLeft = true;
					} else if(clickedRightDown) {
						isRotatingRight = true;
					}
					
					if(isRotatingLeft && clickedLeft) {	
						transform.rigidbody2D.AddTorque(rotate_speed);
					} else if(isRotatingRight && clickedRight) {
						transform.rigidbody2D.AddTorque(-rotate_speed);
					} 
				}
			} else {
				// While resetting, spin is cancelled and waitToReset counts down from 0.5 s;
				// landing ends the reset and sets the timer back to 0.5 s.
				transform.rigidbody2D.angularVelocity *= 0;
				if(waitToReset <= 0) {
					Reset();
				} else {
					waitToReset -= Time.deltaTime;
				}
			}
			if(isJumping)
				transform.rigidbody2D.AddForce(transform.up*jump_power);
			onGround = false;
			RaycastHit2D[] hit = new RaycastHit2D[2];	
			RaycastHit2D[] hit2 = new RaycastHit2D[2];				
			Physics2D.LinecastNonAlloc(frontWheel.transform.position, frontWheel.transform.position - Vector3.up*groundRayLenght, hit, 1<<LayerMask.NameToLayer("Ground"));
			Physics2D.LinecastNonAlloc(backWheel.transform.position, backWheel.transform.position - Vector3.up*groundRayLenght, hit2, 1<<LayerMask.NameToLayer("Ground"));
			
			// Both wheels must reach the Ground layer. A result slot left empty keeps point zero,
			// which is read as no ground.
			if(hit[0].point != Vector2.zero && hit2[0].point != Vector2.zero) {
				onGround = true;
				EndReset();
				waitToReset = 0.5f;
				
				// The hit flag clears only once the car is on the ground and more than 0.5 s have
				// passed since it was set.
				if(isHited && hitTimer > 0.5f) {
					isHited = false;
					hitTimer = 0f;
				}
			} else if(rigidbody2D.velocity.magnitude < 0.2f) {
				isReseting = true;
			}
			
			frontWheel.rigidbody2D.AddForce(-Vector2.up * weight);
			backWheel.rigidbody2D.AddForce(-Vector2.up * weight);
			
			// Clearing the Down flags at the end of the step makes each one last exactly one
			// physics step.
			if(clickedLeftDown)
				clickedLeftDown = false;
			if(clickedRightDown)
				clickedRightDown =false;
		}
	}
	
	void HideArrows() {
		if(!isAi) {
			rotateArrowLeft.SetActive(false);
			rotateArrowRight.SetActive(false);
			
			btnFront.renderer.enabled = true;
			btnFrontPressed.renderer.enabled = false;
			btnBack.renderer.enabled = true;
			btnBackPressed.renderer.enabled = false;
		}
	}
	
	void OnDrawGizmos () {
		Gizmos.DrawLine(frontWheel.transform.position, frontWheel.transform.position - Vector3.up*groundRayLenght);
		Gizmos.DrawLine(backWheel.transform.position, backWheel.transform.position - Vector3.up*groundRayLenght);
	}
	
	void StopJumping() {
		isJumping = false;
		slider1.limits = oldLimits;
		slider2.limits = oldLimits;
	}
	
	/// <summary>
	/// A true leftOrRight means the left input. A press sets both the held flag and the one-step
	/// Down flag; a release clears only the held flag.
	/// </summary>
	public void SetControl(bool clicked, bool leftOrRight) {
		if(clicked) {
			if(leftOrRight) {
				clickedLeft = true;
				clickedLeftDown = true;
			} else {
				clickedRight = true;
				clickedRightDown = true;
			}
		} else {
			if(leftOrRight) 
				clickedLeft = false;
			 else
				clickedRight = false;
		}
	}
	
	/// <summary>
	/// Torques the car by resetForce and releases both inputs, so no drive carries over the flip.
	/// </summary>
	void Reset() {
		HideArrows();
		transform.rigidbody2D.AddTorque(resetForce);
		SetControl(false,false);
		SetControl(false,true);
	}
	
	void EndReset() {
		isReseting = false;
		// An AI car presses right again each time it lands, so it keeps driving forward.
		if(isAi)
			SetControl(true,false);
	}
}
