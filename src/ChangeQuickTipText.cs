/*
 * Cycles a TextMesh through a fixed list of tips. Start shows the first tip; while the object is
 * enabled, ChangeText advances 3 s after enabling and every 5 s after that, wrapping from the last
 * tip back to the first.
 */
using UnityEngine;

public class ChangeQuickTipText : MonoBehaviour {
	
	public TextMesh txtQuickTip;
	
	private string[] quickTipsArray = {
	"Ready to ride?",
	"Like our page on Facebook and earn 250 extra coins",
	"Follow us on Twitter and earn 250 extra coins",
	"Out of money? Buy Twisters for 1$",
	"Perform 3+ flips to get \nadditional powerups",
	"Watch video to get additional Twisters",
	"Post your score to Facebook to earn extra coins",
	"Don't have enough money? Convert Twisters into coins.",
	"Share your score to Facebook to earn 30 bonus coins"
	
	};
	
	private int index = 0;

	// Use this for initialization
	void Start () {
		txtQuickTip.text = quickTipsArray[index];
	}
	
	void OnEnable()
	{
		InvokeRepeating("ChangeText", 3.0f, 5.0f);	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void ChangeText()
	{
		if(index +1 < quickTipsArray.Length)
		{
			index++;
		}
		else
		{
			index = 0;
		}
		
		txtQuickTip.text = quickTipsArray[index];
	}
	
	void OnDisable()
	{
		// Cancelling here keeps repeated enables from stacking timers. index is kept, so the cycle
		// resumes where it stopped.
		CancelInvoke("ChangeText");
	}
	
}
