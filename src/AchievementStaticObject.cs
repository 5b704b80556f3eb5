using UnityEngine;

/// <summary>
/// One achievement, a child of one of Constants' achievement groups. Its steps and its unlock are
/// kept in PlayerPrefs under its id.
/// </summary>
public class AchievementStaticObject : MonoBehaviour
{
	public int id;
	public int numberOfSteps = 1;
	public int stepsDone;
	public bool isUnlocked;
	public bool isInsertedInGroup;

	void Awake()
	{
		stepsDone = PlayerPrefs.GetInt("achievementSteps" + id);
		isUnlocked = PlayerPrefs.GetInt("achievementUnlocked" + id) == 1;
	}
}
