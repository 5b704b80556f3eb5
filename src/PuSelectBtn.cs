/*
 * Marks up to two selected powerups in Constants. Pressing a button moves the first slot into the
 * second and puts this button's poIndex first, so the older second choice drops out. Update
 * unselects any button whose index is in neither slot, and the PUScreen is read from the parent on
 * enable.
 */
using UnityEngine;

public class PuSelectBtn : MonoBehaviour {
	private PUScreen ps;

	public Tutorial tutorial;
	public GameObject tutorialBlank;
	public TextMesh txtLeftForTutorial;
	public TextMesh txtRightForTutorial;
	
	public GameObject newPosition6;

	void OnEnable() {
		ps = transform.parent.GetComponent<PUScreen>();

		if (Constants.selectedFirstIndex == ps.poIndex || Constants.selectedSecondIndex == ps.poIndex) {
			Select();
		}
	}
	
	void OnMouseDown() {
		Constants.selectedSecondIndex = Constants.selectedFirstIndex;
		Constants.selectedFirstIndex = ps.poIndex;
		Select();
		if(!tutorial.isShownTutorial()){
			Invoke("ShowHowBuyPowerups",1);
		}
	}

	// Update is called once per frame
	void Update () {
		if (GetComponent<SpriteRenderer>().enabled && Constants.selectedFirstIndex != ps.poIndex && Constants.selectedSecondIndex != ps.poIndex) {
			Unselect();
		}
	}

	void Select() {
		GetComponent<SpriteRenderer>().enabled = true;
		// Turning the collider off keeps a selected button from being pressed again and filling
		// both slots with one index.
		transform.collider.enabled = false;
	}

	void Unselect() {
		GetComponent<SpriteRenderer>().enabled = false;
		transform.collider.enabled = true;
	}

	private void ShowHowBuyPowerups() {
		txtLeftForTutorial.gameObject.SetActive(true);
		txtRightForTutorial.gameObject.SetActive(false);
		txtLeftForTutorial.text = "To buy the powerup\nclick on this button";
		iTween.MoveTo(tutorialBlank,newPosition6.transform.position,0.5f);
	}
}
