/*
 * Shows the shared static count of one powerup type, chosen by poIndex 0 to 4, on a set of text
 * meshes. SetCount(int) changes that static value and mirrors it into count, and an index outside
 * 0 to 4 leaves count unchanged.
 */
using UnityEngine;

public class PUScreen : MonoBehaviour {
	public int poIndex;
	public TextMesh[] countText;
	public int count;

	// Use this for initialization
	void Start () {
		SetCount();
	}

	private void  SetCount() {
		switch(poIndex) {
			case 0: count = Bomb.count;break;
			case 1: count = Magneto.count;break;
			case 2: count = Nitro.count;break;
			case 3: count = Oil.count;break;
			case 4: count = Missle.count;break;
		}
	}

	public void SetCount(int i) {
		switch(poIndex) {
			case 0: Bomb.count += i; count = Bomb.count;break;
			case 1: Magneto.count += i; count = Magneto.count;break;
			case 2: Nitro.count += i; count = Nitro.count;break;
			case 3: Oil.count += i; count = Oil.count;break;
			case 4: Missle.count += i; count = Missle.count;break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Every text and its first child's text are rewritten only when the first text is stale,
		// so countText needs at least one entry.
		if(countText[0].text != "x" + count.ToString()) {
			for(int i = 0; i < countText.Length; i++) {
				countText[i].text = "x" + count.ToString();
				countText[i].transform.GetChild(0).GetComponent<TextMesh>().text = "x" + count.ToString();
			}
		}
	}
}
