/*
 * Ranks the race cars by their squared distance to the finish flag and shows this car's place.
 * Each frame Update sorts the MiniMap entries found under cam, nearest first, and takes this car's
 * index plus one as its position. When that differs from the text, the text is rewritten with a
 * brief scale pop. A RandomSound two levels up also plays on the change, but only once more than
 * time seconds have built up in timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class PositioningScript : MonoBehaviour {

	public GameObject cam;
	public int position;//Position text
	public TextMesh positionText;
	TextMesh positionTextChild;

	public GameObject[] listOfMission1Indicators;

	float timer = 0;

	/// <summary>
	/// Filled once in Start from the MiniMap components under cam, then reordered in place every
	/// frame.
	/// </summary>
	List<MiniMap> minimapPos = new List<MiniMap>();
	float time = 3.0f;

	// Use this for initialization
	void Start () {
		minimapPos = new List<MiniMap>();
		minimapPos.AddRange(cam.GetComponentsInChildren<MiniMap>());

		positionTextChild = positionText.transform.GetChild(0).GetComponent<TextMesh>();
	}//Start
	
	// Update is called once per frame
	void Update () {
		SortminimapPosByDistance();
		for(int i = 0;i<minimapPos.Count;i++)
		{
			if(minimapPos[i].car.transform == transform)
			{
				// If this car matches no entry, position keeps its previous value.
				position = i+1;//Positions for all cars
			}
		}
		if(position.ToString() != positionText.text)
		{
			WritePosition();
			// Changes inside the three-second window update the text silently; the timer resets
			// only when the sound plays.
			if(timer > time){
				transform.parent.parent.GetComponent<RandomSound>().Play();//Sound of position changing
				timer = 0;
			}
		}
		timer+= Time.deltaTime;
	}//Update
	
	public void WritePosition()//PositionWriting
	{
		positionText.text = position.ToString();				
		positionTextChild.text = position.ToString();	
		// Grows the text by 0.2 on x and y; DecreaseFontSize subtracts the same amount 0.1 s
		// later, so each call is balanced.
		positionText.transform.localScale+= new Vector3(0.2f,0.2f,0);
		Invoke("DecreaseFontSize",0.1f);
	}//WritePosition
	
	void DecreaseFontSize()
	{
		positionText.transform.localScale-= new Vector3(0.2f,0.2f,0);
	}//DecreaseFontSize
	
	
	/// <summary>
	/// Adjacent-swap sort that restarts from the front after every swap and ends after a pass with
	/// no swap; i = -1 becomes 0 on the loop's increment. Example: distances 9, 4, 1 become 4, 9,
	/// 1, then 4, 1, 9, then 1, 4, 9. Squared lengths give the same order as real distances without
	/// a square root.
	/// </summary>
	void SortminimapPosByDistance()
	{
		for(int i = 0;i<minimapPos.Count-1;i++)
		{
			// Every entry is measured against the finish flag of whichever entry is currently
			// first in the list.
			float a = (minimapPos[i].car.transform.position - minimapPos[0].finishFlag.position).sqrMagnitude;		
			float b = (minimapPos[i+1].car.transform.position - minimapPos[0].finishFlag.position).sqrMagnitude;
			if(b < a)
			{
				MiniMap tempGameObj = minimapPos[i];
				minimapPos[i] = minimapPos[i+1];
				minimapPos[i+1] = tempGameObj;
				i = -1;
				
			}
		}
	}//sortMinimapPosByDistance
}//PositioningScript
