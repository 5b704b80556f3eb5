/*
 * One entry in a list of promoted games. On enable it downloads imageURL into its first child's
 * texture; a click shows its name and description, stores gameURL in Constants.gameURL, and makes
 * this the only selected sibling, marked by its orange background.
 */
using UnityEngine;
using System.Collections;

public class Commercial : MonoBehaviour {
	
	public string name;
	public string description;
	public string imageURL;
	public string gameURL;
	
	public TextMesh txtGameTitle;
	public TextMesh txtGameDescription;
	
	public GameObject orangeBackground;
	public bool isSelected;
	
	public GameObject commercialImagesContainer;
	
	public int id;
		
	void OnEnable()
	{
		if(!string.IsNullOrEmpty(imageURL))
		{
			// Every backslash is removed before the request, and each enable starts a new
			// download.
			imageURL = imageURL.Replace("\\",string.Empty);
			
			StartCoroutine(LoadImage());
		}	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	IEnumerator LoadImage()
	{
		WWW www = new WWW(imageURL);
		yield return www; 
		if (www.error == null) { 
			transform.GetChild(0).renderer.material.mainTexture = www.texture; 
		} else { 
			Debug.Log("ERROR: " + www.error); 
		}
	}
	
	public void OnMouseDown()
	{
		txtGameTitle.text = "" + name;
		txtGameDescription.text = "" + description;
		Constants.gameURL = gameURL;
		
		
		foreach(Commercial c in transform.parent.GetComponentsInChildren<Commercial>())
		{
			c.orangeBackground.SetActive(false);
			c.isSelected = false;
		}
		
		orangeBackground.SetActive(true);
		isSelected = true;
	}
	
}
