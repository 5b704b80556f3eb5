using UnityEngine;

/// <summary>
/// The car preview: one image per car, whose children are its three skins.
/// </summary>
public class ImagesOfCar : MonoBehaviour
{
	public int imgNum;
	public Transform[] images;

	/// <summary>
	/// Shows only this car's image, in the skin that the car has set, as its tile does.
	/// </summary>
	public void SetImage(int carNumber, CarSelection tile)
	{
		imgNum = carNumber;
		Car car = tile.sc.cars[carNumber].GetChild(0).GetComponent<Car>();

		int skin = 0;
		if(!car.setSkin1 && car.setSkin2)
		{
			skin = 1;
		}
		else if(!car.setSkin1 && car.setSkin3)
		{
			skin = 2;
		}

		for(int i = 0; i < images.Length; i++)
		{
			images[i].gameObject.SetActive(i == carNumber);
		}
		for(int i = 0; i < images[carNumber].childCount; i++)
		{
			images[carNumber].GetChild(i).gameObject.SetActive(i == skin);
		}
	}
}
