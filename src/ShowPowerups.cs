/*
 * Toggles between the powerups panel and the car panel. Opening powerups remembers the highlighted
 * car selection and clears all highlights, and closing re-clicks that car. Mouse-down shows
 * btnPressed in place of this object's renderer, and mouse-up swaps them back.
 */
using UnityEngine;

public class ShowPowerups : MonoBehaviour {
	public GameObject btnPressed;

	public GameObject powerupsProperties;
	public GameObject carProperties;
	public GameObject btnSelected;

	public bool isClicked;

	/// <summary>
	/// numberOfCar of the car that was highlighted when powerups opened; it stays unchanged if no
	/// car was highlighted.
	/// </summary>
	private int index;

	public Tutorial tutorial;
	public GameObject tutorialBlank;
	public TextMesh txtRightForTutorial, txtLeftForTutorial;
	public GameObject newPosition5;

	void OnEnable(){
		btnPressed.renderer.enabled = false;
		this.transform.gameObject.renderer.enabled = true;

		btnSelected.SetActive(false);
	}

	void Update () {
		
	}

	void OnMouseDown(){
		audio.Play();

		if (!isClicked) {
			btnSelected.SetActive(true);
			btnPressed.renderer.enabled = true;
			this.transform.gameObject.renderer.enabled = false;

			powerupsProperties.SetActive(true);
			carProperties.SetActive(false);

			foreach(CarSelection carSelection in this.transform.parent.GetComponentsInChildren<CarSelection>()) {
				// This check runs before the background is switched off below, or the highlighted
				// car would be lost.
				if (carSelection.btnOrangeBackground.activeSelf) {
					index = carSelection.numberOfCar;
				}

				carSelection.btnOrangeBackground.SetActive(false);
				carSelection.btnWhiteBackground.SetActive(true);
			}

			isClicked = true;

			if (!tutorial.isShownTutorial()) {
				ShowTutorial();
			}
		} else {
			btnSelected.SetActive(false);
			btnPressed.renderer.enabled = true;
			this.transform.gameObject.renderer.enabled = false;

			powerupsProperties.SetActive(false);
			carProperties.SetActive(true);

			foreach(CarSelection carSelection in this.transform.parent.GetComponentsInChildren<CarSelection>()) {
				// Only the remembered car is re-selected, and every other car is reset to white.
				if(carSelection.numberOfCar == index){
					carSelection.ClickOnCarSelection();
				}else{
					carSelection.btnOrangeBackground.SetActive(false);
					carSelection.btnWhiteBackground.SetActive(true);
				}
			}

			isClicked = false;
		}
	}

	/// <summary>
	/// Undoes the pressed-look swap made in OnMouseDown.
	/// </summary>
	void OnMouseUp(){
		btnPressed.renderer.enabled = false;
		this.transform.gameObject.renderer.enabled = true;
	}

	void OnDisable(){
		
	}

	void ShowTutorial(){
		txtRightForTutorial.text = "Select powerup by\nclicking on this button";
		txtRightForTutorial.gameObject.SetActive(true);
		txtLeftForTutorial.gameObject.SetActive(false);

		// Slides the tutorial marker to newPosition5 over 2 seconds.
		iTween.MoveTo(tutorialBlank,newPosition5.transform.position,2);
	}
}
