using UnityEngine;

/// <summary>
/// The upgrade button of one stat on the car panel (startIndex as CarSelection.GetStat counts it).
/// CarSelection sets cs and the price.
/// </summary>
public class Upgrade : MonoBehaviour
{
	public int startIndex;
	public CarSelection cs;
	public int price;

	public GameObject btnDefault;
	public GameObject btnPressed;
	public GameObject btnDisabled;

	public GameObject outOfMoneyContainer;
	public GameObject maximumUpgraded;

	void OnMouseDown()
	{
		audio.Play();

		if(IsAtMaximum())
		{
			maximumUpgraded.SetActive(true);
		}
		else
		{
			btnDefault.SetActive(false);
			btnPressed.SetActive(true);

			if(Constants.coins >= price)
			{
				Constants.DecreaseAmountOfCoins(price);
				cs.UpgradeStat(startIndex);
			}
			else
			{
				outOfMoneyContainer.SetActive(true);
			}
		}
	}

	void OnMouseUp()
	{
		if(IsAtMaximum())
		{
			RemoveAllButtons();
		}
		else
		{
			EnabledDefaultButton();
		}
	}

	bool IsAtMaximum()
	{
		return cs.GetStat(startIndex) >= cs.maxCarStats[startIndex-1];
	}

	public void RemoveAllButtons()
	{
		btnDefault.SetActive(false);
		btnPressed.SetActive(false);
		btnDisabled.SetActive(false);
	}

	public void EnabledDefaultButton()
	{
		btnDefault.SetActive(true);
		btnPressed.SetActive(false);
		btnDisabled.SetActive(false);
	}

	/// <summary>
	/// No button at the stat's maximum; else the default button while the coins cover the price,
	/// else the disabled one.
	/// </summary>
	public void CheckState()
	{
		bool canUpgrade = !IsAtMaximum();
		btnDefault.SetActive(canUpgrade && Constants.coins >= price);
		btnPressed.SetActive(false);
		btnDisabled.SetActive(canUpgrade && Constants.coins < price);
	}
}
