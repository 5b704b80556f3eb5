/*
 * Shows the level and background picked by the static LevelSelection.chosenLevelID while this
 * object is enabled, and hides them when it is disabled.
 */
using UnityEngine;

public class ChosenLevel : MonoBehaviour {
	
	public Transform[] levels;
	public Transform[] backgrounds;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnDisable()
	{
		Reset();
	}
	
	void OnEnable()
	{
		Set();
	}
		
	void Reset()
	{
		levels[LevelSelection.chosenLevelID].gameObject.SetActive(false);
		
		
		// backgrounds may be shorter than levels, so an id past its end gets no background.
		if(LevelSelection.chosenLevelID < backgrounds.Length)
		{
			backgrounds[LevelSelection.chosenLevelID].gameObject.SetActive(false);
		}
		
	}
	
	void Set()
	{
		levels[LevelSelection.chosenLevelID].gameObject.SetActive(true);
		
		if(LevelSelection.chosenLevelID < backgrounds.Length)
		{
			backgrounds[LevelSelection.chosenLevelID].gameObject.SetActive(true);
		}
	}
	
}
