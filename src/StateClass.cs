using UnityEngine;

public class StateClass : MonoBehaviour {
	
	public TextMesh txtNumberOfCoins;
	public TextMesh txtNumberOfTwisters;
	
	void OnEnable () {
	
		txtNumberOfCoins.text = "" + Constants.coins;
		txtNumberOfTwisters.text = "" + Constants.numberOfTwisters;
		
	}
	
	// Use this for initialization
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
