using UnityEngine;

/// <summary>
/// Counts the steps of the achievements. The scripts reach it through the static achievementUnlock.
/// </summary>
public class AchievementUnlock : MonoBehaviour
{
	public static AchievementUnlock achievementUnlock;

	public Constants cont;

	void Awake()
	{
		achievementUnlock = this;
	}

	/// <summary>
	/// Adds one step to each achievement with this id that is not unlocked yet. One that reaches its
	/// number of steps is unlocked, saved and listed among the solved ones.
	/// </summary>
	public void SetProgress(int id)
	{
		bool solved = false;
		foreach(AchievementStaticObject a in FindObjectsOfType<AchievementStaticObject>())
		{
			if(a.id == id && !a.isUnlocked)
			{
				a.stepsDone++;
				PlayerPrefs.SetInt("achievementSteps" + id, a.stepsDone);

				if(a.stepsDone >= a.numberOfSteps)
				{
					a.isUnlocked = true;
					PlayerPrefs.SetInt("achievementUnlocked" + id, 1);
					solved = true;
				}
			}
		}

		if(solved)
		{
			cont.InsertIntoSolved(id);
		}
	}
}
