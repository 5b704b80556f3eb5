/*
 * Downloads a list of game promotions, fills Commercial components with them and lays them out in
 * a row, showing a loading panel until this is done. The Start coroutine waits for the WWW
 * request. On success, ProcessData parses the JSON, writes the first entry into the template
 * object and clones the template for the remaining entries to the right, then clones every entry
 * again to the left. SetupDataOnScreen then selects one entry and swaps the loading panel for the
 * list. A failed download leaves the loading panel up with an error text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DownloadAdds : MonoBehaviour {

	public TextMesh txtGameTitle;
	public TextMesh txtGameTitleChild;
	public TextMesh txtGameDescription;
	public TextMesh txtGameDescriptionChild;
	public GameObject tmpObject;

	public GameObject moreGamesContainer;
	public GameObject loadingContainer;

	List<Commercial> listCommercial;

	string mainURL="http://games.example";

	IEnumerator Start() {

		//hide screen and show loading in the middle
		moreGamesContainer.SetActive(false);
		loadingContainer.SetActive(true);

	    listCommercial=new List<Commercial>();

	// Start a download of the given URL
	WWW w = new WWW("http://games.example/adds/get_adds/android/9");
	
	// Wait until the download is done
	    yield return w;

	    // Only the success path reaches SetupDataOnScreen, so on error the list stays hidden.
	    if (w.error == null) {
		 ProcessData(w.data);
	    } else {
		 Debug.Log("ERROR: " + w.error);

			foreach(TextMesh t in loadingContainer.GetComponentsInChildren<TextMesh>())
			{
				t.fontSize=40;
				t.text="Loading data failed. \n Please check your network connection.";
			}
	    }     
	}

	void ShowScreen()
	{
		loadingContainer.SetActive(false);

	}

	// Update is called once per frame
	void Update () {
	
	}

	//parse the downloaded file
	void ProcessData(string jsonString)
	{	
		JSONObject json = new JSONObject(jsonString,-2,false,false);

		Commercial com=tmpObject.GetComponent<Commercial>();

		// json[0] holds the entries, and each entry nests its fields under "Add". ToString keeps
		// the JSON quotes, so they are stripped first; a non-numeric id makes Convert.ToInt32
		// throw, which stops the layout.
		com.id=System.Convert.ToInt32(json[0][0]["Add"]["id"].ToString().Replace("\"",string.Empty));
		
		com.name=json[0][0]["Add"]["title"].ToString().Replace("\"",string.Empty);
		com.description=json[0][0]["Add"]["description"].ToString().Replace("\"",string.Empty);
		// The text form keeps escape sequences, so this one is replaced with a plain apostrophe.
		com.description=com.description.Replace("\\u2019","'");
		
		com.imageURL=mainURL+json[0][0]["Add"]["thumb"].ToString().Replace("\"",string.Empty);
		// Removes every backslash, which clears the escaped slashes left in the text form.
		com.imageURL=com.imageURL.Replace("\\",string.Empty);
		
		com.gameURL=json[0][0]["Add"]["android_url"].ToString().Replace("\"",string.Empty);
		com.gameURL=com.gameURL.Replace("\\",string.Empty);
		
		listCommercial.Add(com);

		for(int i=1;i<json[0].Count;i++)
		{
			// Clone i sits 4*i units to the right of the template; with three entries the template
			// is at offset 0 and the clones at 4 and 8.
			GameObject g= Instantiate(tmpObject,tmpObject.transform.position+Vector3.right*i*4,tmpObject.transform.rotation) as GameObject;
			g.transform.parent=tmpObject.transform.parent;
			com=g.GetComponent<Commercial>();
		
			
			com.id=System.Convert.ToInt32(json[0][i]["Add"]["id"].ToString().Replace("\"",string.Empty));
			
			com.name=json[0][i]["Add"]["title"].ToString().Replace("\"",string.Empty);
			com.description=json[0][i]["Add"]["description"].ToString().Replace("\"",string.Empty);
			com.description=com.description.Replace("\\u2019","'");
		
			com.imageURL=mainURL+json[0][i]["Add"]["thumb"].ToString().Replace("\"",string.Empty);
			com.imageURL=com.imageURL.Replace("\\",string.Empty);
			
			// Clones copy the template's state, so the selection is reset on each one.
			com.orangeBackground.SetActive(false);
			com.isSelected=false;
			
			com.gameURL=json[0][i]["Add"]["android_url"].ToString().Replace("\"",string.Empty);
			com.gameURL=com.gameURL.Replace("\\",string.Empty);
				
				listCommercial.Add(com);
			g.SetActive(true);
		}

		for(int i=0;i<json[0].Count;i++)
		{
			// The offsets (i-Count)*4 place a full second copy to the left; for three entries they
			// are -12, -8 and -4, and listCommercial ends with 2*Count items.
			GameObject g= Instantiate(tmpObject,tmpObject.transform.position+Vector3.right*(i-json[0].Count)*4,tmpObject.transform.rotation) as GameObject;
			g.transform.parent=tmpObject.transform.parent;
			com=g.GetComponent<Commercial>();
			
			
			com.id=System.Convert.ToInt32(json[0][i]["Add"]["id"].ToString().Replace("\"",string.Empty));
			
			com.name=json[0][i]["Add"]["title"].ToString().Replace("\"",string.Empty);
			com.description=json[0][i]["Add"]["description"].ToString().Replace("\"",string.Empty);
			com.description=com.description.Replace("\\u2019","'");
			
			com.imageURL=mainURL+json[0][i]["Add"]["thumb"].ToString().Replace("\"",string.Empty);
			com.imageURL=com.imageURL.Replace("\\",string.Empty);
			
			com.orangeBackground.SetActive(false);
			com.isSelected=false;
			
			com.gameURL=json[0][i]["Add"]["android_url"].ToString().Replace("\"",string.Empty);
			com.gameURL=com.gameURL.Replace("\\",string.Empty);

			listCommercial.Add(com);
			g.SetActive(true);
		}

		SetupDataOnScreen();
		
		tmpObject.SetActive(true);
		
	}

	void SetupDataOnScreen()
	{
		// Index 1 exists whenever at least one entry was parsed, because the list holds twice the
		// entry count; with a single entry it is that entry's left-hand copy.
		listCommercial[1].OnMouseDown();

		moreGamesContainer.SetActive(true);
		loadingContainer.SetActive(false);
	}
}
