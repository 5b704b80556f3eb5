/*
 * Turns a press or drag on a volume bar into a volume step. While the mouse is held, Update
 * repeats the raycast, picks the child transform nearest the hit point and sends that child's
 * index, scaled to tenths, to the sound or music volume through ss. It then moves the matching
 * pointer. On release, both volumes are read back from PlayerPrefs to switch the music and sound
 * buttons on or off.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnSettingsBarClick : MonoBehaviour {
	
	public SettingsScript ss;
	public bool soundOrMusic;
	float value;
	
	private List<Transform> pos = new List<Transform>();
	/// <summary>
	/// posDefault keeps the original child order, so a slot's index survives the sorting of pos.
	/// GetComponentsInChildren also returns this object's own transform, at index 0.
	/// </summary>
	private List<Transform> posDefault = new List<Transform>();
	
	private bool keyDown;
	
	void Start () {
		pos.AddRange(gameObject.GetComponentsInChildren<Transform>());
		posDefault.AddRange(gameObject.GetComponentsInChildren<Transform>());
	}
	
	void Update () {
		
		if(keyDown){
			CheckHit();
		}
	}
	
	void OnMouseDown() {
		// A new press always applies its mark, even the one applied last.
		value = -1;
		CheckHit();
		
		keyDown = true;
	}
	
	void OnMouseUp() {
		keyDown = false;
		
		SetButtonsOnScreen();
	}
	
	public void CheckHit(){
		int x;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
       if (Physics.Raycast(ray, out hit)){
			Vector3 click = new Vector3(hit.point.x, hit.point.y, 0) - transform.position;
		
			pos.Sort(delegate(Transform t1, Transform t2) {
				return (Vector3.Distance(click,t1.localPosition)).CompareTo(Vector3.Distance(click,t2.localPosition));
			});
			
			x = posDefault.IndexOf(pos[0]);
			
			// While dragging, volume and pointer are only updated when the nearest slot changes.
			if(x != value) {
				if(soundOrMusic){
					// The volume is index minus one times 0.1: index 1 gives 0 and index 6 gives
					// 0.5.
					ss.c.SetSoundsVolume((posDefault.IndexOf(pos[0])-1)*0.1f);
					ss.SetSoundPointerPosition();
				} else {
					ss.c.SetMusicVolume((posDefault.IndexOf(pos[0])-1)*0.1f);
					ss.SetMusicPointerPosition();
				}
				
				value = x;
			}
		}
	}
	
	public void SetButtonsOnScreen(){
		float vm = PlayerPrefs.GetFloat("musicVolume");
		// Rounding to tenths means a saved 0.04 becomes 0 and turns the button off. A missing key
		// reads as 0.
		int vmi = (int)(Mathf.Round(vm * 10f));
				
		if(vmi > 0){
			ss.ActivateMusicButton();	
		} else {
			ss.DeactivateMusicButton();
		}
		
		float vs = PlayerPrefs.GetFloat("soundVolume");
		int vsi = (int)(Mathf.Round(vs * 10f));
				
		if(vsi > 0){
			ss.ActivateSoundButton();	
		} else {
			ss.DeactivateSoundButton();
		}
	}
}
