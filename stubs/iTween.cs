// Stand-in for iTween (outside code): a small working replacement. Each call puts one on the object,
// which moves or scales it there evenly over the time given and then removes itself.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float duration, elapsed;
	bool scales;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Put(target, target.transform.position, position, time, false);
	}

	public static void MoveBy(GameObject target, Vector3 amount, float time)
	{
		Put(target, target.transform.position, target.transform.position + amount, time, false);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Put(target, target.transform.localScale, scale, time, true);
	}

	static void Put(GameObject target, Vector3 from, Vector3 to, float time, bool scales)
	{
		// A new move replaces the move running on the object, and a new scale a running scale.
		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (running.scales != scales) continue;
			running.enabled = false;
			Destroy(running);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.from = from;
		tween.to = to;
		tween.duration = time;
		tween.scales = scales;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float part = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
		Vector3 now = from + (to - from) * part;
		if (scales) transform.localScale = now;
		else transform.position = now;
		if (part >= 1) Destroy(this);
	}
}
