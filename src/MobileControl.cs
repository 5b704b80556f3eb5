/*
 * Turns arrow keys or touches on a left or right button into a held flag and passes each change to
 * a Car. The click flag is rebuilt every frame. Only when it differs from the last sent value does
 * the code call SetControl and swap the normal and pressed renderers. On press, the right button
 * also plays its sound. P toggles pause through timeScale, and with pitching set a held button
 * raises the parent MotorEngine's pitchFactor.
 */
using UnityEngine;

public class MobileControl : MonoBehaviour {

	public Car ctrl;

	public bool isLeft;

	public bool pitching;
	
	private bool click;
	
	private bool sendClick;
	
	private bool isPaused;
	
	public GameObject btnPressedState;
	
	private AudioSource gasClick;
	
	public GameObject otherButton;
	
	private Material otherButtonOld;
	
	public Material newUpMaterial;
	
	void OnEnable(){
		gameObject.renderer.enabled = true;
		btnPressedState.renderer.enabled = false;
		gasClick = GetComponent<AudioSource>();
		
		otherButtonOld = otherButton.renderer.material;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// It is cleared each frame, so the button counts as held only while a key or touch is seen
		// this frame.
		click = false;

		if(Input.GetKey(KeyCode.LeftArrow) && isLeft)
		{
			click = true;
			otherButton.renderer.material = newUpMaterial;
		}
		if(Input.GetKey(KeyCode.RightArrow) && !isLeft)
		{
			click = true;
			otherButton.renderer.material = newUpMaterial;
		}
		
		if(Input.GetKeyUp(KeyCode.LeftArrow) && isLeft)
		{
			click = false;
		}
		if(Input.GetKeyUp(KeyCode.RightArrow) && !isLeft)
		{
			click = false;
		}

		//pause
		if(Input.GetKeyDown("p"))
		{
			if(isPaused){
				isPaused = false;
				Time.timeScale = 1;
			}else
			{
				isPaused = true;
				Time.timeScale = 0;
			}
		}

		if(pitching)
		{
			if( click ){
				// It rises half a unit per second while held and falls at the same rate while
				// above zero, so the last step can dip just below zero.
				ctrl.transform.parent.GetComponent<MotorEngine>().pitchFactor +=  Time.deltaTime / 2f;
			}else if( ctrl.transform.parent.GetComponent<MotorEngine>().pitchFactor > 0f){
				ctrl.transform.parent.GetComponent<MotorEngine>().pitchFactor -=  Time.deltaTime / 2f;
			}
		}
		
		if(Input.touchCount > 0)
		{
			foreach(Touch touch in Input.touches)
			{
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				RaycastHit2D hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
				
				if(hit.transform == transform)
				{
					click = true;
					otherButton.renderer.material = newUpMaterial;
					break;
				}
				// Touches that miss restore the other button's material. A hit breaks out first
				// and keeps the swapped one.
				otherButton.renderer.material = otherButtonOld;
			}
		}
		
		if(sendClick != click)
		{
			// On each change of state, the other button gets its original material back.
			otherButton.renderer.material = otherButtonOld;
			
			if(click && !isLeft)
			{
				audio.Play();
			}
			ctrl.SetControl(click,isLeft);
			sendClick = click;
			
			if(click)
			{
				gameObject.renderer.enabled = false;
				btnPressedState.renderer.enabled = true;
			}else
			{
				gameObject.renderer.enabled = true;
				btnPressedState.renderer.enabled = false;
			}
		}
	}
}
