using UnityEngine;
using System.Collections.Generic;


public class SettingsScript : MonoBehaviour {
	
	//button and pointers
	public Constants c;
	public GameObject btnIncreaseSound;
	public GameObject btnDecreaseSound;
	public GameObject btnIncreaseMusic;
	public GameObject btnDecreaseMusic;
	public GameObject pinSoundPointer;
	public GameObject pinMusicPointer;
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
		
		// The name is read when the screen opens and written back in OnDisable, so edits in the
		// text field are kept only when the screen is hidden.
		tmpName = PlayerPrefs.GetString ("players_name");
		myStyle = new GUIStyle ();
		myStyle.font = GetComponentInChildren<TextMesh>().font;		
		// The font size follows the screen width, e.g. 1280 px wide gives (int)38.4 = 38. The
		// field's rectangle keeps a fixed size of 200 by 40.
		myStyle.fontSize = (int)(Screen.width * 0.03f);
		myStyle.normal.textColor = Color.black;
		
		//check if music is mute
		float mvolume = PlayerPrefs.GetFloat ("musicVolume");
		// A volume below 0.05 rounds to zero lines and counts as muted, so the muted test agrees
		// with where the pointer is drawn.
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
			
			// The "on" button is the one shown while sound is audible, so tapping it mutes. The
			// pointer is moved after the volume is stored, because SetSoundPointerPosition reads
			// the value back from PlayerPrefs.
			if (hit.transform == btnSoundOn.transform) {
				
				Debug.Log ("Sound on");
				DeactivateSoundButton();
				c.SetSoundsVolume(0.0f);
				SetSoundPointerPosition();
				
			} else if (hit.transform == btnSoundOff.transform) {
				
				Debug.Log ("Sound off");
				ActivateSoundButton();
				// Unmuting always restores 0.5, which puts the pointer at slot 5, not at the
				// volume used before the mute.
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
		// positionsMusic needs at least 11 entries, one for each slot from 0 to 10.
		GameObject pos = positionsMusic [numberOfLines];
		pinMusicPointer.transform.position = pos.transform.position;
	}
	
	public void SetSoundPointerPosition ()
	{
		svolume = PlayerPrefs.GetFloat ("soundVolume");
		// Same mapping as the music pointer: 0.5 gives slot 5, and any value above 1.0 is clamped
		// to slot 10.
		int numberOfLines = (int)Mathf.Round (10 * svolume);
		if (numberOfLines>10) numberOfLines=10;
		// positionsSound needs at least 11 entries, one for each slot from 0 to 10.
		GameObject pos = positionsSound [numberOfLines];
		pinSoundPointer.transform.position = pos.transform.position;
	}
	
	void OnDisable()
	{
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


public class ShowHideButton : MonoBehaviour {

	public GameObject[] toShow, toHide;
	public GameObject btnPressedState;
	public bool backButton;
	
	void OnEnable()
	{
		
		btnPressedState.renderer.enabled = false;
		gameObject.renderer.enabled = true;
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// The back key switches screens at once, with no pressed state and no sound.
		if (backButton && Input.GetKeyDown(KeyCode.Escape)) ChangeScreenFunction();
		
		if (Input.GetMouseButtonDown(0)) {
			
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
			
			
			if (hit.transform == this.transform) {
				
				audio.Play ();
				btnPressedState.renderer.enabled = true;
				gameObject.renderer.enabled = false;
				
				// The 0.2 s delay leaves the pressed sprite and the click sound showing before
				// this object may be hidden by the screen change.
				Invoke("ChangeScreenFunction", .2f);

			} else {
				
				btnPressedState.renderer.enabled = false;
				gameObject.renderer.enabled = true;
				
			}
			
		}
		
		if (Input.GetMouseButtonUp(0)) {
			
			btnPressedState.renderer.enabled = false;
			gameObject.renderer.enabled = true;
			
		}
		
		
	}
	
	public void ChangeScreenFunction ()
	{
		
		// Hiding runs before showing, so an object listed in both arrays ends up active.
		foreach (GameObject go in toHide) {
			
			go.SetActive(false);
			
		}
		
		foreach (GameObject go in toShow) {
			
			go.SetActive(true);
			
		}
	}
	
	void Disable()
	{
		btnPressedState.renderer.enabled = true;
		gameObject.renderer.enabled = false;
	}
	
	
}
public class StateClass : MonoBehaviour {
	
	public TextMesh txtNumberOfCoins;
	public TextMesh txtNumberOfTwisters;
	
	void OnEnable () {
	
		txtNumberOfCoins.text = "" + Constants.coins;
		txtNumberOfTwisters.text = "" + Constants.numberOfTwisters;
		
	}
	
	// Use this for initialization
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
public class Strech : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

public class TextMeshMultiline : MonoBehaviour {
	
	private string lastText;
	public int lineSize=40;
	// Use this for initialization
	void Start () {
		
		if (transform.GetComponent<TextMesh>())
		{
            transform.GetComponent<TextMesh>().text = FixLines(transform.GetComponent<TextMesh>().text, lineSize);
			
			lastText = transform.GetComponent<TextMesh>().text;		
		
		}
	}
	
	// Metoda will be called on every Update call.
	void Update () {
		
		
		// lastText holds the wrapped text, so a string is wrapped again only when something else
		// changes it. This keeps the work from running every frame.
		if (transform.GetComponent<TextMesh>() && lastText !=transform.GetComponent<TextMesh>().text){
			
            transform.GetComponent<TextMesh>().text = FixLines(transform.GetComponent<TextMesh>().text, lineSize);
			
			lastText = transform.GetComponent<TextMesh>().text;		
		
		}
	}
	
	/// <summary>
	/// Breaks at the last space seen before the first space past index lineSize, then wraps the
	/// rest recursively. With lineSize 3, "aa bb cc" becomes "aa\nbb cc". A word longer than
	/// lineSize stays on its own line: with no earlier space, the break goes at the first space past
	/// the limit.
	/// </summary>
	string FixLines(string line , int lineSize)
	{
		int spaceToNewLine= 0;
		for (int i =0 ; i < line.Length;i++)
		{
			if (line[i]==' ')
			{
				if (i>lineSize)
				{
					if (spaceToNewLine == 0) spaceToNewLine = i;
					i = spaceToNewLine;
					line = line.Substring(0, i) + "\n" + FixLines(line.Remove(0,i + 1),lineSize);
					return line;
				}
				
				spaceToNewLine = i; 
			}
		}
			
		return line;
	}
}

public class TextOutline : MonoBehaviour {

   
    public Color outlineColor = Color.black;

	public bool resolutionDependant;
	public int doubleResolution = 1024;

	private TextMesh textMesh;
    public float pixelSize = 1;

    public List<GameObject> shadows;

    public bool created;

    void OnEnable()
    {
        textMesh = GetComponent<TextMesh>();
        SetOutlineText();
    }

    void SetOutlineText()
    {
        for (int i = 0; i < shadows.Count; i++)
        {
            TextMesh mesh = shadows[i].GetComponent<TextMesh>();


            mesh.lineSpacing = textMesh.lineSpacing;
            mesh.font = textMesh.font;
            mesh.fontSize = textMesh.fontSize;
            mesh.anchor = textMesh.anchor;
            mesh.alignment = textMesh.alignment;

            Vector3 sp = Camera.main.WorldToScreenPoint(transform.position);

            // Above doubleResolution pixels in either dimension, the offset is doubled so the
            // outline stays visible on dense screens.
            bool resolutionBool = (resolutionDependant && (Screen.width > doubleResolution || Screen.height > doubleResolution));
            Vector3 offset = GetOffset(i) * (resolutionBool ? 2 * pixelSize : pixelSize);
            // The offset is applied in screen pixels, then turned back into world space. The z of
            // 0.1 moves each copy further from the camera, so it is drawn behind the main text.
            Vector3 worldOffset = Camera.main.ScreenToWorldPoint(sp + offset);
            shadows[i].transform.position = worldOffset;
            shadows[i].transform.localScale = Vector3.one;

        }
    }

    void Update()
    {
        // Only the first copy is compared. The list is assumed to be non-empty, with all copies
        // kept in step.
        if (shadows[0].GetComponent<TextMesh>().text != textMesh.text)
        {
            for (int i = 0; i < shadows.Count; i++)
            {
                shadows[i].GetComponent<TextMesh>().text = textMesh.text;
            }
        }
    }

    Vector3 GetOffset(int i)
    {
        // Indices 0 to 7 walk around the eight neighbours clockwise, starting from straight up.
        // Past 7 the pattern repeats.
        switch (i%8)
        {

            case 0:
                return new Vector3(0, 1, 0.1f);
            case 1:
                return new Vector3(1, 1, 0.1f);
            case 2:
                return new Vector3(1, 0, 0.1f);
            case 3:
                return new Vector3(1, -1, 0.1f);
            case 4:
                return new Vector3(0, -1, 0.1f);
            case 5:
                return new Vector3(-1, -1, 0.1f);
            case 6:
                return new Vector3(-1, 0, 0.1f);
            case 7:
                return new Vector3(-1, 1, 0.1f);
            default:

                return Vector3.zero;
        }

    }
    /// <summary>
    /// The eight outline copies are built when gizmos are drawn in the editor, and only once,
    /// guarded by the serialized created flag. The play-mode methods rely on shadows already being
    /// filled.
    /// </summary>
    void OnDrawGizmos()
    {

        textMesh = GetComponent<TextMesh>();        
        if (!created)
        {

            // Eight copies, one for each direction that GetOffset returns.
            for (int i = 0; i < 8; i++)// 8 oko ruba
            {
                GameObject shadow = new GameObject("shadow");
                shadow.transform.position = Vector3.zero;

                shadow.AddComponent<TextMesh>();
                // make a text mesh ourseleves...seems a bit of overkill, but we can't add text to something unless it has the mesh as component 
                TextMesh mesh = shadow.GetComponent<TextMesh>();

                mesh.lineSpacing = textMesh.lineSpacing;
                mesh.font = textMesh.font;
                mesh.fontSize = textMesh.fontSize;
                mesh.anchor = textMesh.anchor;
                mesh.alignment = textMesh.alignment;

                if (!shadow.GetComponent<MeshRenderer>())
                {
                    // The copies share the material of the main text, so the font texture matches.
                    // The colour is set on the TextMesh, not on the material.
                    shadow.AddComponent<MeshRenderer>().material = renderer.sharedMaterial;
                }
                else
                {
                    shadow.GetComponent<MeshRenderer>().material = renderer.sharedMaterial;
                }

                shadow.transform.parent = transform;
                shadow.GetComponent<TextMesh>().color = outlineColor;
                
                Vector3 sp = Camera.main.WorldToScreenPoint(transform.position);

                bool resolutionBool = (resolutionDependant && (Screen.width > doubleResolution || Screen.height > doubleResolution));
                Vector3 offset = GetOffset(i) * (resolutionBool ? 2 * pixelSize : pixelSize);
                Vector3 worldOffset = Camera.main.ScreenToWorldPoint(sp + offset);
                shadow.transform.position = worldOffset;

                shadow.transform.localScale = Vector3.one;
                
                shadows.Add(shadow);
                
            }
            created = true;
        }
        // use this to update the text mesh, since these never change... or do they? 
        for (int i = 0; i < shadows.Count; i++)
        {
            if (shadows[i].GetComponent<TextMesh>().text != textMesh.text)
            {
                shadows[i].GetComponent<TextMesh>().text = textMesh.text;
            }
        }
    }
}
