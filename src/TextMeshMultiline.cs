using UnityEngine;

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
