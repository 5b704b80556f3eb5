/*
 * One second after start, plays its audio, shows one screen and hides another. The pair is chosen
 * by the static openScreens, which keeps its value across scene loads.
 */
using UnityEngine;

public class OpenScreensAfterRestart : MonoBehaviour {
	
	public GameObject[] showScreens;
	public GameObject[] hideScreens;
	public static int openScreens = 0;
	
	// Use this for initialization
	void Start () {
		
		audio.PlayDelayed(1);
		Invoke("SetScreens",1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void SetScreens(){
		// Values outside 0 to 3 change nothing. Each case needs both arrays to reach that index.
		switch (openScreens)
		{
		case 0:
			showScreens[0].SetActive(true);
			hideScreens[0].SetActive(false);
			break;
		case 1:
			showScreens[1].SetActive(true);
			hideScreens[1].SetActive(false);
			break;
		case 2:
			showScreens[2].SetActive(true);
			hideScreens[2].SetActive(false);
			break;
		case 3:
			showScreens[3].SetActive(true);
			hideScreens[3].SetActive(false);
			break;		
		} 
	}
}
