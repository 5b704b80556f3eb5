/*
 * Drives a button for one consumable ability prefab. For every ability except Magneto, Update runs
 * a cooldown shown on a scaled bar. Once the cooldown has passed, a touch or click that raycasts
 * onto this object casts the ability, and OnMouseDown gives a second path to the same cast. A cast
 * lowers the ability class's static count, gives the prefab the selected car as owner, spawns it
 * and saves the stocks. When the local count reaches zero, TurnOff disables the button; OnEnable
 * re-enables it and reloads the count.
 */
using UnityEngine;

public class Caster : MonoBehaviour {
	public GameObject ability;
	public float cooldown=1;
	public SelectCar selectCar;

	/// <summary>
	/// Seconds since the last cast. It starts at zero and must exceed cooldown before a cast, so
	/// the first cast also waits one cooldown.
	/// </summary>
	float cdtimer;

	public TextMesh countText;
	public Transform scrollBar, bglBar;

	int count;
	public Caster(){
	}
	void Start () {
	
	}

	public void OnEnable(){
		GetComponent<SpriteRenderer>().color =new Color(1,1,1,1);
		if (collider2D)
			collider2D.enabled=true;
		
		if(scrollBar)
		{
			scrollBar.gameObject.SetActive(true);
			bglBar.gameObject.SetActive(true);
		}
		GetCount();
		// Magneto is never cast. It is attached once to the selected car's first child and spends
		// one count, or the button turns off if the stock is empty.
		if (ability.GetComponent<Magneto>())
			if (!(selectCar.cars[CarSelection.carNumb].GetChild(0)).GetComponent<Magneto>())
		{
			if(Magneto.count>0)
			{
				selectCar.cars[CarSelection.carNumb].GetChild(0).gameObject.AddComponent("Magneto");
				Magneto.count--;
			}
			else TurnOff();
			PlayerPrefs.SetInt("magnetoNumb",Magneto.count);
		}
		
	}

	public  void GetCount(){
		// The checks run in order, so if the ability held several of these components, the last
		// match would set count.
		if (ability.GetComponent<Missle>())
		{count=Missle.count;}
		if(ability.GetComponent<Bomb>())
		{count=Bomb.count;}
		if(ability.GetComponent<Oil>())
			
		{count=Oil.count;}
		if(ability.GetComponent<Nitro>())
			
		{count=Nitro.count;}
	}
	void Update () {
		if (!ability.GetComponent<Magneto>())
		{
			if (cdtimer > cooldown)
			{
				scrollBar.localScale=new Vector3(1,1,1);

				//if you click
				if (Input.touchCount > 0)
				{
					foreach (Touch touch in Input.touches)
					{
						// Construct a ray from the current touch coordinates
						var ray = Camera.main.ScreenPointToRay(touch.position);
						RaycastHit2D hit=Physics2D.GetRayIntersection(ray, Mathf.Infinity);
						// Only touches that begin this frame on this button's collider count, and
						// break keeps a second touch from casting again in the same frame.
						if (hit.transform == transform && touch.phase == TouchPhase.Began)
						{
							OnClick();
							cdtimer=0;
							break;
						}
					}
				}
				else if(Input.GetMouseButtonDown(0))
				{
					var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					RaycastHit2D hit=Physics2D.GetRayIntersection(ray, Mathf.Infinity);
					if (hit.transform == transform){
					OnClick();
					cdtimer=0;}
				}
			}
			else 
			{
				// The cooldown pauses while the player's car has fixedCar set.
				if (!(selectCar.cars[CarSelection.carNumb].GetChild(0)).GetComponent<Car>().fixedCar)
				{
					cdtimer+=Time.deltaTime;
				}
				// The bar width shows progress: with cooldown 2 and cdtimer 0.5 the bar is a
				// quarter wide.
				scrollBar.localScale=new Vector3(cdtimer/cooldown,1,1);
			}
			// This runs every frame, so a spent ability stays greyed out, and the text is
			// rewritten only when it changes.
			if (count<=0)
				TurnOff ();
			else if(countText != null)
				if (countText.text!="x"+count.ToString())
					countText.text="x"+count.ToString();
		}
	}

	void OnMouseDown(){
		if (!ability.GetComponent<Magneto>()&& count>0)
		{if(!ability.GetComponent<Nitro>()||!ability.GetComponent<Nitro>().isOn){
				if (cdtimer > cooldown)
				{
					OnClick();
					cdtimer=0;
				}
			}
		}
	}

	void OnClick ()
	{
		if (ability.GetComponent<Missle>())
		{
			Missle.count--;
			count=Missle.count;
		}
		if(ability.GetComponent<Bomb>())
		{
			Bomb.count--;
			count=Bomb.count;
		}
		if(ability.GetComponent<Oil>())
		{
			Oil.count--;
			count=Oil.count;
		}
		if(ability.GetComponent<Nitro>())
		{
			Nitro.count--;
			count=Nitro.count;
		}

		if (ability.GetComponent<Missle>())
			ability.GetComponent<Missle>().owner=(selectCar.cars[CarSelection.carNumb].GetChild(0).GetComponent<Car>());
		if (ability.GetComponent<Bomb>())
			ability.GetComponent<Bomb>().owner=(selectCar.cars[CarSelection.carNumb].GetChild(0).GetComponent<Car>());

		if (ability.GetComponent<Oil>())
			ability.GetComponent<Oil>().owner=(selectCar.cars[CarSelection.carNumb].GetChild(0).GetComponent<Car>());

		if(ability.GetComponent<Nitro>())
		{
			// Nitro spawns without a position because StartNitro parents it to the car.
			GameObject g=Instantiate(ability) as GameObject;
			g.GetComponent<Nitro>().StartNitro(selectCar.cars[CarSelection.carNumb].GetChild(0).GetComponent<Car>());
		}
		else
		{
			Instantiate(ability,selectCar.cars[CarSelection.carNumb].GetChild(0).position,ability.transform.rotation);
		}

		if (transform.GetComponent<CastMissionControler>()&&transform.GetComponent<CastMissionControler>().lvl==Constants.currentPlayingLevel)
			transform.GetComponent<CastMissionControler>().mission.progress++;
		// All four stocks are saved after every cast, not just the one that changed.
		PlayerPrefs.SetInt("bombNumb",Bomb.count);
		PlayerPrefs.SetInt("missleNumb",Missle.count);
		PlayerPrefs.SetInt("oilNumb",Oil.count);
		PlayerPrefs.SetInt("nitroNumb",Nitro.count);
	}

	void TurnOff()
	{
		GetComponent<SpriteRenderer>().color =new Color(.5f,.5f,.5f,.6f);
		if (collider2D)
			collider2D.enabled=false;

		if(countText != null)
			countText.text=string.Empty;
		if(scrollBar)
		{
			scrollBar.gameObject.SetActive(false);
			bglBar.gameObject.SetActive(false);
		}
	}
}
