using UnityEngine;

/// <summary>
/// A coin on the track. Once picked (isMoving) it flies up and is switched off, so that it is
/// neither seen nor counted again.
/// </summary>
public class CoinScript : MonoBehaviour
{
	public bool isMoving;
	public float speed = 10;
	public float flyTime = 0.3f;

	void Update()
	{
		if(isMoving)
		{
			transform.position += Vector3.up * speed * Time.deltaTime;
			flyTime -= Time.deltaTime;
			if(flyTime <= 0)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
