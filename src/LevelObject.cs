/*
 * Holds one level's menu data, and Set loads its saved rank, time, coins, stars, unlock flag and
 * mission flags from PlayerPrefs under keys ending in levelObjectID. On enable it moves the start
 * and finish objects to this level's marker positions, then has the active MiniMaps under
 * pinContainer recompute their scale after that move.
 */
using UnityEngine;

public class LevelObject : MonoBehaviour
{
	
	public int levelObjectID;
	
	public string levelTitle;
	
	public int bestTime;
	
	public int bestRank;
	
	public int coinsPicked;

	public string mission1;
	
	public string mission2;
	
	public int numberOfStars;
	
	public bool isLevelUnlocked;

	public bool isMissionOneCompleted;

	public bool isMissionTwoCompleted;
	
	public GameObject startObject;
	
	public GameObject finishObject;
	
	public Transform startObjectPositionLevel;
	
	public Transform finishObjectPositionLevel;
	
	public Transform pinContainer;
	
	public void Set()
	{
		bestRank = PlayerPrefs.GetInt("bestRank" + levelObjectID.ToString());
		
		bestTime = PlayerPrefs.GetInt("bestTime" + levelObjectID.ToString());
		
		coinsPicked = PlayerPrefs.GetInt("coinsPicked" + levelObjectID.ToString());
		
		numberOfStars = PlayerPrefs.GetInt("numberOfStars" + levelObjectID.ToString());
		
		// Any nonzero stored value counts as true, and a key that was never saved reads 0, so a
		// fresh level stays locked with both missions open.
		int storedUnlock = PlayerPrefs.GetInt("isLevelUnlocked" + levelObjectID.ToString());
		
		
		if(storedUnlock == 0)
		{
			isLevelUnlocked = false;
		}
		else {
			
			isLevelUnlocked = true;
		}

		int storedMissionOne = PlayerPrefs.GetInt("isMissionOneDone" + levelObjectID.ToString());
		
		
		if(storedMissionOne == 0)
		{
			isMissionOneCompleted = false;
		}
		else {
			
			isMissionOneCompleted = true;
		}

		int storedMissionTwo = PlayerPrefs.GetInt("isMissionTwoDone" + levelObjectID.ToString());
		
		
		if(storedMissionTwo == 0)
		{
			isMissionTwoCompleted = false;
		}
		else {
			
			isMissionTwoCompleted = true;
		}
}
	
	void OnEnable(){
		startObject.transform.position = startObjectPositionLevel.position;
		finishObject.transform.position = finishObjectPositionLevel.position;
		
		MiniMap[] miniMaps = pinContainer.transform.GetComponentsInChildren<MiniMap>();
		foreach(MiniMap miniMap in miniMaps){
			miniMap.Set();
		}
	}
}
