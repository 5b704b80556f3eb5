/*
 * On enable, activates only the powerUps entry at the first selected index when index is 1, and at
 * the second selected index for any other index; all other entries are deactivated.
 */
using UnityEngine;

public class PowerUps : MonoBehaviour {
	public GameObject[] powerUps;
	public int index=1;
	// Use this for initialization
	void OnEnable () {
	
		if(index ==1)
		for (int i=0; i<powerUps.Length; i++) {
			if (i==Constants.selectedFirstIndex)
				powerUps[i].SetActive(true);
			else powerUps[i].SetActive(false);
		}
		else
		for (int i=0; i<powerUps.Length; i++) {
			if (i==Constants.selectedSecondIndex)
				powerUps[i].SetActive(true);
			else powerUps[i].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
