using UnityEngine;

public class MyImage : MonoBehaviour {

	public GameObject[] array;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Shows only the image at this index; an index outside the array throws after all are hidden.
	/// </summary>
	void Set(int index)
	{
		for(int i = 0; i< array.Length; i++){
			array[i].SetActive(false);
		}
		array[index].SetActive(true);
	}
}
