using UnityEngine;

public class LevelSelection : MonoBehaviour {
	
	public Transform levelC1;
	public Transform levelC2;

	public Transform levelContainer;
	
	public Transform[] levels;
	
	public int levelID;
	
	/// <summary>
	/// Shared by all level buttons; -1 means nothing picked yet, so the current level is selected
	/// on first open.
	/// </summary>
	public static int chosenLevelID = -1;
	
	public TextMesh txtBestRank;
	
	public TextMesh txtBestTime;
	
	public TextMesh txtCoinsPicked;
	
	public TextMesh txtMission1;
	
	public TextMesh txtMission1Child;
	
	public TextMesh txtMission2;
	
	public TextMesh txtMission2Child;
	
	public TextMesh txtTitle;
	
	public GameObject mission1ImageDone;
	
	public GameObject mission1ImageNotDone;
	
	public GameObject mission2ImageDone;
	
	public GameObject mission2ImageNotDone;
	
	public GameObject btnLevelDefault;
	
	public GameObject btnLevelActive;
	
	public Transform groupOfButtons;
	
	LevelObject thisLevel;
	
	public GameObject btnGo;
	
	public GameObject imgLock;
	
	public GameObject[] starsArray;

	Vector3 movement = new Vector3(12,0,0);

		        
	// Use this for initialization
	void Start () {
		// Level 0 is always playable, even on a fresh install.
		PlayerPrefs.SetInt("isLevelUnlocked0",1);
	}

	void OnEnable()
	{
		if(Constants.currentLevel != PlayerPrefs.GetInt("level")){
			Constants.currentLevel = PlayerPrefs.GetInt("level");
		}
		
		// Follows the player to the newly reached level when the last choice was the one just
		// before it or nothing was chosen.
		if(chosenLevelID == (Constants.currentLevel - 1) || chosenLevelID == -1){
			chosenLevelID = Constants.currentLevel;
		}

		// Each button loads its own level, so a later button does not undo an earlier unlock.
		levels[levelID].GetComponent<LevelObject>().Set();
		
		// Levels up to the saved "level" count as unlocked even when their own flag is 0.
		if(levelID <= Constants.currentLevel)
		{
		levels[levelID].GetComponent<LevelObject>().isLevelUnlocked = true;
		
		imgLock.SetActive(false);
		
		// numberOfStars must not exceed starsArray.Length or this indexing throws.
		for(int i = 0; i<levels[levelID].GetComponent<LevelObject>().numberOfStars; i++)
		{
			starsArray[i].SetActive(true);
		}
		}
		else {
			imgLock.SetActive(true);
		}
		
	if(levelID == chosenLevelID)
		{
			OnMouseDown();
			// Selections past index 8 sit on the second page, so both containers shift 12 units
			// left and ButtonMove's direction flips. OnDisable turns back to the first page.
			if(chosenLevelID > 8){

				levelC1.transform.position -= movement;
				levelC2.transform.position -= movement;
				ButtonMove.movement *=-1;
			}
		}	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//convert to each item when press screen
	void OnMouseDown () {
		// dontPlay is set in OnDisable so the automatic reselection on reopening stays silent
		// once; later clicks play the sound.
		if(!Constants.dontPlay)
		{
		audio.Play();
		}
		else
		{
			Constants.dontPlay = false;
		}
		
		chosenLevelID = levelID;
		Constants.currentPlayingLevel = chosenLevelID;
		
		LevelObject lo = levels[levelID].GetComponent<LevelObject>();
		
		//set best rank
		txtBestRank.text = lo.bestRank.ToString();
		//set best time
		txtBestTime.text = lo.bestTime.ToString() + " s";
		
		//set coins picked
		txtCoinsPicked.text = lo.coinsPicked.ToString() + "/80";
		
		//set missions
		txtMission1.text = lo.mission1;
		
		// Child TextMesh objects repeat the text, so they have to be kept equal to the parent.
		txtMission1Child.text = lo.mission1;
		
		txtMission2.text = lo.mission2;
		
		txtMission2Child.text = lo.mission2;
		
		txtTitle.text = lo.levelTitle.ToUpper();
		
		TextMesh[] titleChildren = txtTitle.GetComponentsInChildren<TextMesh>();
		foreach(TextMesh t in titleChildren)
		{			
			t.text = lo.levelTitle.ToUpper();
		}
		
		TextMesh[] brChildren = txtBestRank.GetComponentsInChildren<TextMesh>();
		foreach(TextMesh t in brChildren){
			t.text = lo.bestRank.ToString();
		}
		
		TextMesh[] btChildren = txtBestTime.GetComponentsInChildren<TextMesh>();
		foreach(TextMesh t in btChildren){
			t.text = lo.bestTime.ToString() + " s";
		}
		
		TextMesh[] cpChildren = txtCoinsPicked.GetComponentsInChildren<TextMesh>();
		foreach(TextMesh t in cpChildren){
			t.text = lo.coinsPicked.ToString() + "/80";
		}
		
		
		//change active foreach buttons on left
		foreach(LevelSelection ls in transform.parent.GetComponentsInChildren<LevelSelection>()){
			ls.btnLevelActive.SetActive(false);
			ls.btnLevelDefault.SetActive(true);
		}
		
		//change active for each button on the right
		btnLevelActive.SetActive(true);
		btnLevelDefault.SetActive(false);
		
		foreach(LevelSelection ls in groupOfButtons.GetComponentsInChildren<LevelSelection>()){
			ls.btnLevelActive.SetActive(false);
			ls.btnLevelDefault.SetActive(true);
		}
		
	//mission one
		if(lo.isMissionOneCompleted){
			mission1ImageDone.SetActive(true);
			mission1ImageNotDone.SetActive(false);
		}else{
			mission1ImageDone.SetActive(false);
			mission1ImageNotDone.SetActive(true);
		}
	//mission two
		if(lo.isMissionTwoCompleted){
			mission2ImageDone.SetActive(true);
			mission2ImageNotDone.SetActive(false);
		}else{
			mission2ImageDone.SetActive(false);
			mission2ImageNotDone.SetActive(true);
		}

		//hide go button if is locked	
		if(lo.isLevelUnlocked || lo.levelObjectID == 0)
		{
			btnGo.SetActive(true);
		}
		else{
			btnGo.SetActive(false);
		}
		
		//show number of stars
		for(int i = 0; i< lo.numberOfStars; i++)
		{
			starsArray[i].SetActive(true);
		}
		
	}
	
	void OnDisable()
	{
		Constants.dontPlay = true;
		if(levelID == chosenLevelID && ButtonMove.movement.x > 0)
		{
			levelC1.transform.position += movement;
			levelC2.transform.position += movement;
			ButtonMove.movement *=-1;
		}
	}

}//class
