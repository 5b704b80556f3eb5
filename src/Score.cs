/*
 * Collects coins for the car this is attached to. A trigger with a collider tagged coin adds
 * Constants.coinValue to score, coins and the per-run total that OnEnable clears. It also advances
 * achievements 5 to 11 and marks the coin as moving.
 */
using System.Collections.Generic;
using UnityEngine;

public class Score : MonoBehaviour
{
	public AudioClip coinSound;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void LateUpdate()
	{
	}

	private void OnEnable()
	{
		Constants.currentScoreValue = 0;
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "coin")
		{
			AchievementUnlock.achievementUnlock.SetProgress(5);
			AchievementUnlock.achievementUnlock.SetProgress(6);
			AchievementUnlock.achievementUnlock.SetProgress(7);
			AchievementUnlock.achievementUnlock.SetProgress(8);
			AchievementUnlock.achievementUnlock.SetProgress(9);
			AchievementUnlock.achievementUnlock.SetProgress(10);
			AchievementUnlock.achievementUnlock.SetProgress(11);
			Constants.score += Constants.coinValue;
			Constants.coins += Constants.coinValue;
			Constants.currentScoreValue += Constants.coinValue;
			other.GetComponent<CoinScript>().isMoving = true;
			// Disabling the coin's collider stops the same coin from triggering a second payout.
			other.collider2D.enabled = false;
			other.audio.Play();
		}
	}

	/// <summary>
	/// Scans every GameObject in the scene for ones named car_body on the given layer. It returns
	/// null, not an empty array, when none match.
	/// </summary>
	private GameObject[] FindAllCarsInLayer(int layer)
	{
		GameObject[] allObjects = Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		List<GameObject> list = new List<GameObject>();
		for (int i = 0; i < allObjects.Length; i++)
		{
			if (allObjects[i].layer == layer && allObjects[i].name == "car_body")
			{
				list.Add(allObjects[i]);
			}
		}
		if (list.Count == 0)
		{
			return null;
		}
		return list.ToArray();
	}

	private void OnDisable()
	{
	}
}
