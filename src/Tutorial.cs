using UnityEngine;

/// <summary>
/// Whether the garage hints were shown; they show until the first power-up is bought.
/// </summary>
public class Tutorial : MonoBehaviour
{
	public bool isShownTutorial()
	{
		return PlayerPrefs.GetInt("isShownTutorial") == 1;
	}

	public void setShownTutorial()
	{
		PlayerPrefs.SetInt("isShownTutorial", 1);
	}
}
