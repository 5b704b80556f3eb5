/*
 * A button that raises the twister-to-coin slider by price steps on each press and shows a pressed
 * sprite while held. Enabling it resets the slider to index 0 and rebuilds its stops.
 */
using UnityEngine;

public class ConvertTwister : MonoBehaviour {

	public ConvertTwistersSlider slider;
	public GameObject btnPressedState;
	public int price=1;
	public int oneTwisterValue=500;
	// Use this for initialization
	void Start () {
		gameObject.renderer.enabled=true;
		btnPressedState.renderer.enabled=false;
	
	}

	void OnEnable()
	{
		slider.index=0;
		slider.FindPoints();
		slider.ConvertAtIndex(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseDown()
	{
		audio.Play();
		
		if(Constants.numberOfTwisters>=price) 
			{
				
					// With n twisters the slider has n+1 stops, so at n=5 an index of 5 cannot
					// move to 6.
					if(slider.index+price<slider.pos.Count && slider.index+price>=0)
					{
						slider.index+=price;
						slider.ConvertAtIndex(true);
					}
			}
		
		gameObject.renderer.enabled=false;
		btnPressedState.renderer.enabled=true;
	}
	
	void OnMouseUp()
	{
		gameObject.renderer.enabled=true;
		btnPressedState.renderer.enabled=false;
	}

}
