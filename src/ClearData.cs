/*
 * Reset button: a press shows the pressed sprite, calls SaveAll, deletes all PlayerPrefs, resets
 * static fields and reloads the current scene.
 */
using UnityEngine;

public class ClearData : MonoBehaviour {
	
	public GameObject pressedState;
	public Constants cont;

	// Use this for initialization
	void OnEnable () {
		
		gameObject.renderer.enabled = true;
		pressedState.renderer.enabled = false;
		
	}
	
	void Start () {
	}
	
	void Update () {
	}
	
	void OnMouseDown()
	{
		audio.Play();
		gameObject.renderer.enabled = false;
		pressedState.renderer.enabled = true;
		
		cont.SaveAll();
		PlayerPrefs.DeleteAll();
		// Static fields keep their values across a scene reload, so they are reset by hand.
		Constants.currentLevel = 0;
		OpenScreensAfterRestart.openScreens = 0;
		ButtonMove.movement = new Vector3(-12, 0, 0);

		Application.LoadLevel(Application.loadedLevel);
	}
	
	
	
}
