using UnityEngine;

/// <summary>
/// The race camera follows its car on x and y and keeps its own z.
/// </summary>
public class camera_movement : MonoBehaviour
{
	public Transform car;

	void LateUpdate()
	{
		if(car)
		{
			transform.position = new Vector3(car.position.x, car.position.y, transform.position.z);
		}
	}
}
