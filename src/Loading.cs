/*
 * Keeps the screen awake and loads the scene on the first Update.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
	public string scene = "game";
	
	void Start ()
	{
		Screen.sleepTimeout = -1;
		Invoke("Load", 0.5f);
	}
	
	void Update () {
		
		Application.LoadLevel(scene);
		enabled = false;
	}
}
