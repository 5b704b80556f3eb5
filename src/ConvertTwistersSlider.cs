using UnityEngine;
using System.Collections.Generic;

public class ConvertTwistersSlider : MonoBehaviour {

	public Transform slider; //slider handle
	public int index; //current index
	public TextMesh txtNumberOfCoins; //numbers of current twisters and coins
	public TextMesh txtNumberOfTwisters;
	public List<Vector3> pos; //points where we can stop
	public int twisters; //current number of twisters
	public int gold; //current number of coins



	// Use this for initialization
	void Start () {
		
	}

	void OnEnable()
	{
		// The handle rests 3.6 units left of the bar's centre, slightly beyond the first stop at
		// -3.1.
		slider.position=new Vector3(transform.position.x-3.6f,slider.position.y,slider.position.z);

		if(Constants.numberOfTwisters>0)FindClosest(true);
	}
	
	// Update is called once per frame
	void Update () {
			
		if(Constants.numberOfTwisters>0)
		{
			if(Input.GetKey(KeyCode.Mouse0))
			{
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
				if(hit.collider!=null){
					
					if(hit.transform==transform)
					{
						slider.position=new Vector3(hit.point.x,slider.position.y,slider.position.z);
						FindClosest(true);
					}
					
					
					
				}
			}
			
			if(Input.GetKeyUp(KeyCode.Mouse0))
			{
				FindClosest(true);
			}
		} else
		{
			// With no twisters, the handle is held at the rest position and cannot be dragged.
			if(slider.position!=new Vector3(transform.position.x-3.6f,slider.position.y,slider.position.z))
			{
				slider.position=new Vector3(transform.position.x-3.6f,slider.position.y,slider.position.z);
			}
		}

		//show current numbers
		if(txtNumberOfCoins.text!=gold.ToString())
		{
			txtNumberOfCoins.text=gold.ToString();
		}
		
		if(txtNumberOfTwisters.text!=twisters.ToString())
		{
			txtNumberOfTwisters.text=twisters.ToString();
		}
		
	}


	//create list of positions where slider can be stopped
	public void FindPoints()
	{
		// Builds n+1 stops spread evenly over 6.2 units, centred on the bar. For example, n=4
		// gives a spacing of 1.55 and offsets -3.1, -1.55, 0, 1.55 and 3.1.
		int n=Constants.numberOfTwisters;
		pos=new List<Vector3>();
		float div=6.2f/n;

		for(int i=0;i<n+1;i++)
		{
			pos.Add(transform.position+Vector3.right*((i-n/2f)*div));
		}

	}

	//find closest point and move the slider there
	void FindClosest(bool changePosition)
	{
		List<Vector3> positions=new List<Vector3>();
		positions.AddRange(pos);

		// Sorts a copy by distance to the handle, so the first item is the nearest stop.
		positions.Sort((p1,p2)=>
			{
				return Vector3.Distance(p1,slider.position).CompareTo(Vector3.Distance(p2,slider.position));
			});
		

		if(changePosition && positions.Count>0)
		{
			slider.position=positions[0];
		}

		ConvertIndex(changePosition);

	}

	//calculate twisters and coins for current index and move the slider there
	public void ConvertAtIndex(bool changePosition)
	{
		// Each index step trades one twister for 500 coins. For example, with 5 twisters and 100
		// coins, index 2 shows 3 twisters and 1100 coins.
		twisters=Constants.numberOfTwisters-index;
		gold=Constants.coins+index*500;

		if(changePosition)
		{
			// With no twisters there is no stop; Update holds the handle at its rest position.
			if(pos.Count>index && Constants.numberOfTwisters>0)
			{
				slider.position=pos[index];
			}
		}
	}

	//convert index for position
	public void ConvertIndex(bool changePosition)
	{

		for(int i=0;i<pos.Count;i++)
		{
			// Only a stop that the handle was snapped to exactly can match. If none match, index
			// keeps its previous value.
			if(Vector3.Distance(pos[i],slider.position)<0.001f)
			{
				index=i;
				break;
			}
		}

		ConvertAtIndex(changePosition);
	}
}
