/*
 * Button that commits the amounts chosen on a ConvertTwistersSlider. On press it writes them to
 * Constants and saved prefs, refreshes the upgrade and power-up buy buttons, and resets the
 * slider. Its own renderer and btnPressed swap to show the pressed image until release.
 */
using UnityEngine;

public class SaveConversion : MonoBehaviour
{
	public ConvertTwistersSlider slider;

	public GameObject btnPressed;

	public GameObject containerOfUpgrades;

	public GameObject powerupsProperties;

	private void OnEnable()
	{
		gameObject.renderer.enabled = true;
		btnPressed.renderer.enabled = false;
	}

	private void Start()
	{
	}

	private void OnMouseDown()
	{
		// Constants are updated before the buttons refresh, so their checks see the new coins.
		Constants.numberOfTwisters = slider.twisters;
		Constants.coins = slider.gold;
		gameObject.renderer.enabled = false;
		btnPressed.renderer.enabled = true;
		SetButtonsOnCarSelectScreen();
		SecurePlayerPrefs.SetInt("coins", Constants.coins);
		SecurePlayerPrefs.SetInt("twisters", Constants.numberOfTwisters);
		slider.FindPoints();
		slider.index = 0;
		// Moves the handle 3.1 units left of the slider object along x, after index is set to 0.
		slider.slider.transform.position = new Vector3(slider.transform.position.x - 3.1f, slider.slider.transform.position.y, slider.slider.transform.position.z);
		slider.ConvertAtIndex(false);
	}

	private void OnMouseUp()
	{
		gameObject.renderer.enabled = true;
		btnPressed.renderer.enabled = false;
	}

	private void SetButtonsOnCarSelectScreen()
	{
		Upgrade[] upgrades = containerOfUpgrades.GetComponentsInChildren<Upgrade>();
		for (int i = 0; i < upgrades.Length; i++)
		{
			upgrades[i].CheckState();
		}
		PuBuyButton[] buyButtons = powerupsProperties.GetComponentsInChildren<PuBuyButton>();
		for (int i = 0; i < buyButtons.Length; i++)
		{
			buyButtons[i].CheckMoneyState();
		}
	}
}
