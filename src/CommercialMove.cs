/*
 * Arrow button that scrolls the commercials container by movement using iTween and, when the move
 * ends, selects the Commercial that lands at a fixed position. Before moving, the container jumps
 * to the opposite limit when it sits at x <= -4 or at x >= ((childCount / 2) - 2) * 4.
 */
using UnityEngine;

public class CommercialMove : MonoBehaviour {
	
	public GameObject btnDefault;
	public GameObject btnPressed;
	public GameObject commercialContenier;
	
	public bool next = false;
	
	public Vector3 movement = new Vector3(-4.2f, 0 ,0 );
	public float  moveTime = .5f;

	// Use this for initialization
	void OnEnable () {
		btnDefault.renderer.enabled = true;
		btnPressed.renderer.enabled = false;
	}
	
	void Start () {
	}
	
	void Update () {
	}
	
	void OnMouseDown()
	{
		audio.Play();
		// An iTween component on the container means a move is still running, so the click only
		// logs.
		if(!commercialContenier.GetComponent<iTween>())
		{
			if(commercialContenier.transform.localPosition.x <= -4.0f)
			{
				// childCount / 2 is integer division; with 10 children the far limit is (5 - 2) *
				// 4 = 12.
				commercialContenier.transform.localPosition = new Vector3(((commercialContenier.transform.childCount/2)-2)*4.0f, 0.0f, -1.0f);
			}
			else if(commercialContenier.transform.localPosition.x >= ((commercialContenier.transform.childCount/2)-2)*4.0f)
			{
				commercialContenier.transform.localPosition = new Vector3(-4.0f, 0.0f, -1.0f);
			}
			else
			{
				
			}
			
			btnDefault.renderer.enabled = false;
			btnPressed.renderer.enabled = true;
					
			iTween.MoveBy(commercialContenier.gameObject, movement, moveTime);
			Invoke("SelectNext", moveTime);
		}else{
			Debug.Log("4");	
		}
	}
	
	void OnMouseUp()
	{
		btnDefault.renderer.enabled = true;
		btnPressed.renderer.enabled = false;
	}
	
	void SelectNext()
	{
		foreach(Commercial c in commercialContenier.transform.GetComponentsInChildren<Commercial>())
		{
			// Positions are compared in world space within 0.1 units, so only a commercial moved
			// onto (0, 2.33, -7.2) is selected.
			if( Vector3.Distance(c.transform.position, new Vector3(0.0f,2.33f,-7.2f)) < 0.1f)
			{
				c.OnMouseDown();
			}
		}
	}
	
	
	
}
