/*
 * Runs the settings screen: music and sound sliders, each shown as a pointer on one of eleven
 * marks, with mute toggles, plus a text field for the player's name. Volumes are changed through
 * Constants and then read back from PlayerPrefs, so the pointers and toggles show what was stored.
 * The name is read from PlayerPrefs when the screen opens, edited in OnGUI each frame and written
 * back when the screen is disabled.
 */
using UnityEngine;


public class SettingsScript : MonoBehaviour {
	
	//button and pointers
	public Constants c;
	public GameObject btnIncreaseSound;
	public GameObject btnDecreaseSound;
	public GameObject btnIncreaseMusic;
	public GameObject btnDecreaseMusic;
	public GameObject pinSoundPointer;
	public GameObject pinMusicPointer;
	/// <summary>
	/// Pointer marks are indexed by volume slot 0 to 10, so each array needs at least eleven
	/// entries.
	/// </summary>
	public GameObject[] positionsMusic;
	public GameObject[] positionsSound;
	private float mvolume;
	private float svolume;
	
	public TextMesh txtPlayerName;
	private string tmpName;
	public GameObject inputImage;
	
	//music
	public GameObject btnMusicOn, btnMusicOff;
	
	//sound
	public GameObject btnSoundOn, btnSoundOff;
	public OnSettingsBarClick soundPositions;
	public OnSettingsBarClick musicPositions;
	private GUIStyle myStyle;
	
	void OnEnable()
	{
		SetMusicPointerPosition();
		SetSoundPointerPosition();
		
		tmpName = PlayerPrefs.GetString ("players_name");
		myStyle = new GUIStyle ();
		// The field uses the font of the first TextMesh under this object and a size of 3% of the
		// screen width, e.g. 32 at a width of 1080.
		myStyle.font = GetComponentInChildren<TextMesh>().font;		
		myStyle.fontSize = (int)(Screen.width * 0.03f);
		myStyle.normal.textColor = Color.black;
		
		//check if music is mute
		float mvolume = PlayerPrefs.GetFloat ("musicVolume");
		// A volume that rounds to slot 0 counts as muted: 0.04 gives Round(0.4) = 0 and shows the
		// off button, while 0.07 gives 1 and shows the on button.
		int numberOfLinesMusic = (int)Mathf.Round(10 * mvolume);
		if (numberOfLinesMusic > 0) {
			
			ActivateMusicButton();
			
		} else {
			
			DeactivateMusicButton();
			
		}
		
		//check if sound is mute
		float svolume = PlayerPrefs.GetFloat ("soundVolume");
		int numberOfLinesSound = (int)Mathf.Round(10 * svolume);
		if (numberOfLinesSound > 0) {
			
			ActivateSoundButton();
			
		} else {
			
			DeactivateSoundButton();

		}
		
	}
	
	void OnGUI () {

		// The rect is placed by screen fractions but sized 200 by 40 pixels; the returned string
		// replaces tmpName on every GUI event, which is what keeps the typed name.
		tmpName = GUI.TextField(new Rect(Screen.width*0.46f, Screen.height*0.2f, 200, 40), tmpName, myStyle);
		
		
	}

	// Use this for initialization
	void Start () {
	
	}
	
	
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetMouseButtonDown(0)) {
			
			//DETECT THE BUTTONS THAT ARE PRESSED DOWN (FOR SOUND THEY ARE PRESSED DOWN, NOT PRESSED UP)
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
			
			// The on button is the one visible while sound plays, so clicking it mutes;
			// hit.transform is null when the ray meets no collider, which matches none of the
			// buttons.
			if (hit.transform == btnSoundOn.transform) {
				
				Debug.Log ("Sound on");
				DeactivateSoundButton();
				c.SetSoundsVolume(0.0f);
				SetSoundPointerPosition();
				
			} else if (hit.transform == btnSoundOff.transform) {
				
				Debug.Log ("Sound off");
				ActivateSoundButton();
				// Unmuting sets a fixed 0.5, not the volume from before muting, which puts the
				// pointer on slot 5.
				c.SetSoundsVolume(0.5f);
				SetSoundPointerPosition();

				
			} else if (hit.transform == btnMusicOn.transform) {
				
				DeactivateMusicButton();
				c.SetMusicVolume(0.0f);
				
				SetMusicPointerPosition();
				
			} else if (hit.transform == btnMusicOff.transform) {

				ActivateMusicButton();
				c.SetMusicVolume(0.5f);
				SetMusicPointerPosition();
				
			}
			
			
		}
		
		if (Input.GetMouseButtonUp(0)) {
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
		
			// Each arrow asks Constants for a one-step change, then re-reads the stored volume to
			// move the pointer, so the pointer follows whatever Constants saved.
			if (hit.transform == btnIncreaseSound.transform) {
				c.IncreaseSoundVolume();
				SetSoundPointerPosition();
				soundPositions.SetButtonsOnScreen();
			}
				
			if (hit.transform == btnDecreaseSound.transform) {
				c.DecreaseSoundVolume();
				SetSoundPointerPosition();
				soundPositions.SetButtonsOnScreen();
			}
			
			if (hit.transform == btnIncreaseMusic.transform) {
				c.IncreaseMusicVolume();
				SetMusicPointerPosition();
				musicPositions.SetButtonsOnScreen();
			}
				
				if (hit.transform == btnDecreaseMusic.transform) {
				c.DecreaseMusicVolume();
				SetMusicPointerPosition();
				musicPositions.SetButtonsOnScreen();
			}
			
			
			
		}
		
		
	}
	
	public void SetMusicPointerPosition ()
	{
		mvolume = PlayerPrefs.GetFloat ("musicVolume");
		// Volume is scaled to a pointer slot from 0 to 10, e.g. 0.46 gives Round(4.6) = 5. The
		// result is clamped above at 10; the volume setters keep the stored volume from going below
		// 0.
		int numberOfLines = (int)Mathf.Round (10 * mvolume);
		if (numberOfLines>10) numberOfLines=10;
		GameObject pos = positionsMusic [numberOfLines];
		pinMusicPointer.transform.position = pos.transform.position;
	}
	
	public void SetSoundPointerPosition ()
	{
		svolume = PlayerPrefs.GetFloat ("soundVolume");
		int numberOfLines = (int)Mathf.Round (10 * svolume);
		// Same mapping as the music pointer: rounded tenths of the stored volume, capped at slot
		// 10.
		if (numberOfLines>10) numberOfLines=10;
		GameObject pos = positionsSound [numberOfLines];
		pinSoundPointer.transform.position = pos.transform.position;
	}
	
	void OnDisable()
	{
		// A name typed in OnGUI is saved only here, when the screen is switched off, not on each
		// keystroke.
		PlayerPrefs.SetString("players_name", tmpName);
				
	}
	
	
	
	public void ActivateMusicButton()
	{
		btnMusicOn.SetActive(true);
		btnMusicOff.SetActive(false);
		
	}
	
	public void DeactivateMusicButton()
	{
		btnMusicOn.SetActive(false);
		btnMusicOff.SetActive(true);
		
	}
	
	public void ActivateSoundButton()
	{
		btnSoundOn.SetActive(true);
		btnSoundOff.SetActive(false);
		
	}
	
	public void DeactivateSoundButton()
	{
		btnSoundOn.SetActive(false);
		btnSoundOff.SetActive(true);
		
	}
	
}
