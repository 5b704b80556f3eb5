/*
 * Buy button for one powerup on the screen ps, which shows the price and switches between buy and
 * disabled sprites by comparing Constants.coins with price. A press with enough coins adds one to
 * the powerup through ps, stores all five powerup counts in PlayerPrefs, reports achievement
 * progress, takes the coins, disables sibling buttons that became unaffordable and saves the
 * coins. While the tutorial is unshown, a purchase also starts a timed chain of Invoke steps that
 * moves tutorialBlank through three positions and then hides it.
 */
using UnityEngine;

public class PuBuyButton : MonoBehaviour {
	public PUScreen ps;
	public GameObject btnPressed;
	public GameObject btnDefault;
	public GameObject btnDisabledReleased;
	public GameObject btnDisabledPressed;
	public int price;
	public TextMesh txtPrice;
	public TextMesh txtPriceChild;
	public GameObject outOfMoneyContainer;

	public Tutorial tutorial;

	public GameObject tutorialBlank;
	public TextMesh txtForTutorialLeft;
	public TextMesh txtForTutorialRight;

	public GameObject newPosition7;
	public GameObject newPosition8;
	public GameObject newPosition9;
	public TextMesh skipTutorial;

	void OnEnable() {
		txtPrice.text = price.ToString();
		txtPriceChild.text = price.ToString();

		if(Constants.coins < price) {
			HideButtonBuyDefault();
			ShowButtonDisabled();
		} else {
			ShowButtonBuyDefault();
			HideButtonDisabled();
			ButtonBuyDefaultReleased();
		}
	}

	void OnMouseDown() {
		audio.Play();
		if (Constants.coins >= price) {
			ButtonBuyDefaultPressed();
			// Runs before the PlayerPrefs writes so that the stored count includes this purchase.
			ps.SetCount(1);

			PlayerPrefs.SetInt("bombNumb", Bomb.count);
			PlayerPrefs.SetInt("missleNumb", Missle.count);
			PlayerPrefs.SetInt("oilNumb", Oil.count);
			PlayerPrefs.SetInt("nitroNumb", Nitro.count);
			PlayerPrefs.SetInt("magnetoNumb", Magneto.count);

			IncreaseAchievements(ps.poIndex);
			Constants.DecreaseAmountOfCoins(price);
			// Comes after DecreaseAmountOfCoins, so the checks use the new balance.
			CheckState();
			Constants.SaveCoinsValue();

			if(!tutorial.isShownTutorial()){
				// Invoke finds steps by name, so renaming any step method breaks the chain:
				// ClosePowerup1 after 1 s, ClosePowerup2 3 s later, ClickGoBtn 2.5 s later and
				// Close 3 s later, 9.5 s in all.
				Invoke("ClosePowerup1",1);
			}

		} else {
			DisabledButtonPressed();
			outOfMoneyContainer.SetActive(true);
		}
	}

	

	void OnMouseUp() {
		
		// Reads the balance after any purchase, so a press that leaves too few coins releases into
		// the disabled look.
		if (Constants.coins >= price) {
			ButtonBuyDefaultReleased();
		} else {
			DisabledButtonReleased();
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	void ButtonBuyDefaultPressed() {
		btnDefault.renderer.enabled = false;
		btnPressed.renderer.enabled = true;
	}

	void ButtonBuyDefaultReleased() {
		btnDefault.renderer.enabled = true;
		btnPressed.renderer.enabled = false;
	}

	void ShowButtonBuyDefault() {
		btnDefault.renderer.enabled = true;
		btnPressed.renderer.enabled = true;
	}

	void HideButtonBuyDefault() {
		btnDefault.renderer.enabled = false;
		btnPressed.renderer.enabled = false;
	}

	void ShowButtonDisabled() {
		btnDisabledReleased.SetActive(true);
		btnDisabledPressed.SetActive(true);

		btnDisabledReleased.renderer.enabled = true;
		btnDisabledPressed.renderer.enabled = false;
	}

	void HideButtonDisabled() {
		btnDisabledReleased.SetActive(false);
		btnDisabledPressed.SetActive(false);
		
		btnDisabledReleased.renderer.enabled = false;
		btnDisabledPressed.renderer.enabled = false;
	}

	void DisabledButtonPressed() {
		btnDisabledReleased.renderer.enabled = false;
		btnDisabledPressed.renderer.enabled = true;
	}
	
	void DisabledButtonReleased() {
		btnDisabledReleased.renderer.enabled = true;
		btnDisabledPressed.renderer.enabled = false;
	}

	void CheckState() {
		// Looks under the grandparent, so every buy button must share it. Buttons are only
		// disabled here and never re-enabled, which is what CheckMoneyState does.
		PuBuyButton[] btns = transform.parent.parent.GetComponentsInChildren<PuBuyButton>();
		foreach(PuBuyButton btn in btns) {
			if (Constants.coins < btn.price) {
				btn.HideButtonBuyDefault();
				btn.ShowButtonDisabled();
			}
		}
	}

	public void CheckMoneyState() {
		if(Constants.coins < price) {
			HideButtonBuyDefault();
			ShowButtonDisabled();
		} else {
			ShowButtonBuyDefault();
			HideButtonDisabled();
			ButtonBuyDefaultReleased();
		}
	}

	/// <summary>
	/// Each poIndex 0 to 4 reports progress to its own achievement number, and any other index only
	/// logs.
	/// </summary>
	private void IncreaseAchievements(int index) {
		switch(index) {
			case 0: AchievementUnlock.achievementUnlock.SetProgress(24);
				break;
			case 1: AchievementUnlock.achievementUnlock.SetProgress(26);
				break;
			case 2: AchievementUnlock.achievementUnlock.SetProgress(25);
				break;
			case 3: AchievementUnlock.achievementUnlock.SetProgress(27);
				break;
			case 4: AchievementUnlock.achievementUnlock.SetProgress(23);
				break;
			default: Debug.Log("test");
				break;
		}
	}
	private void ClosePowerup1(){
		tutorial.setShownTutorial();
		txtForTutorialLeft.gameObject.SetActive(false);
		txtForTutorialRight.gameObject.SetActive(true);
		txtForTutorialRight.text = "To close powerup screen select car\nor click on powerups button";
		iTween.MoveTo(tutorialBlank,newPosition7.transform.position,1.5f);
		Invoke("ClosePowerup2",3);
	}
	private void ClosePowerup2(){
		iTween.MoveTo(tutorialBlank,newPosition8.transform.position,1.5f);
		Invoke("ClickGoBtn",2.5f);
	}
	private void ClickGoBtn(){
		txtForTutorialLeft.gameObject.SetActive(true);
		txtForTutorialRight.gameObject.SetActive(false);
		txtForTutorialLeft.text = "Click on GO button\nwhen you are ready";
		iTween.MoveTo(tutorialBlank,newPosition9.transform.position,1.5f);
		Invoke("Close",3);
	}

	private void Close(){
		tutorialBlank.SetActive(false);
		skipTutorial.gameObject.SetActive(false);
	}
}
