/*
 * Each instance is one skin option under a shared parent. OnEnable loads its unlock state from the
 * current car's Car, then looks at all sibling buttons, highlights the one matching the car's
 * active skin and hands it to pimpMyRideScreen.selectedItem. Clicking a button moves the highlight
 * and the body image to it, and PimpMyRide.Update reacts to the new selectedItem.
 */
using UnityEngine;

public class PimpMyRideButtons : MonoBehaviour {

	public GameObject btnDefault;
	public GameObject btnPressed;
	public int indexOfSkin;
	public bool isUnlocked;
	public int price;
	public int priceInTwisters;

	public PimpMyRide pimpMyRideScreen;

	public  CarSelection cs;

	public GameObject lockImage;
	
	public GameObject[] arrayOfBodyImages;
	
	void OnEnable()
	{
		
		btnDefault.renderer.enabled = true;
		btnPressed.renderer.enabled = false;
		
		if(indexOfSkin == 0)
		{
			// Index 0 reads isSkin1Unlocked and never touches lockImage; other indices show
			// lockImage only while locked.
			isUnlocked = cs.sc.cars[cs.numberOfCar].GetChild(0).GetComponent<Car>().isSkin1Unlocked;
		}
		else if(indexOfSkin == 1)
		{
			isUnlocked = cs.sc.cars[cs.numberOfCar].GetChild(0).GetComponent<Car>().isSkin2Unlocked;
			lockImage.SetActive(isUnlocked?false:true);
		}
		else
		{
			isUnlocked = cs.sc.cars[cs.numberOfCar].GetChild(0).GetComponent<Car>().isSkin3Unlocked;
			lockImage.SetActive(isUnlocked?false:true);
		}

		// The active skin comes from the Car's flags, checked in the order 1, 2, 3, with 0 when
		// none is set.
		int temporaryIndex = 0;
		
		if(cs.sc.cars[cs.numberOfCar].GetChild(0).GetComponent<Car>().setSkin1)
		{
			temporaryIndex = 0;
		}
		else if(cs.sc.cars[cs.numberOfCar].GetChild(0).GetComponent<Car>().setSkin2)
		{
			temporaryIndex = 1;
		}
		else if(cs.sc.cars[cs.numberOfCar].GetChild(0).GetComponent<Car>().setSkin3)
		{
			temporaryIndex = 2;
		}
		else
		{
			temporaryIndex = 0;
		}
		
		
		// Every enabled sibling repeats this pass, so all of them arrive at the same highlighted
		// button and selection.
		foreach(PimpMyRideButtons o in transform.parent.GetComponentsInChildren<PimpMyRideButtons>())
		{
			
			for(int i = 0;i<o.arrayOfBodyImages.Length;i++)
			{
				o.arrayOfBodyImages[i].SetActive(false);
			}
			
			if(o.indexOfSkin == temporaryIndex)
			{
				o.btnDefault.renderer.enabled = false;
				o.btnPressed.renderer.enabled = true;
				
				// arrayOfBodyImages holds one image per car, indexed by cs.numberOfCar.
				o.arrayOfBodyImages[cs.numberOfCar].SetActive(true);
				
				pimpMyRideScreen.selectedItem = o;
				
			}
		}
	}//OnEnable
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Clears the pressed sprite and body images on every sibling, this one included, before
	/// turning them on for this button alone.
	/// </summary>
	void OnMouseDown()
	{
		audio.Play();
		foreach(PimpMyRideButtons s in transform.parent.GetComponentsInChildren<PimpMyRideButtons>())
		{
			s.btnDefault.renderer.enabled = true;
			s.btnPressed.renderer.enabled = false;
			for(int i = 0;i<s.arrayOfBodyImages.Length;i++)
			{
				s.arrayOfBodyImages[i].SetActive(false);
			}
		}
		arrayOfBodyImages[cs.numberOfCar].SetActive(true);
		btnDefault.renderer.enabled = false;
		btnPressed.renderer.enabled = true;
		pimpMyRideScreen.selectedItem = transform.GetComponent<PimpMyRideButtons>();
	}//MouseDown
	
	void OnDisable()
	{
		arrayOfBodyImages[cs.numberOfCar].SetActive(false);
	}//OnDisable
}
