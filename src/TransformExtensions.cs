using UnityEngine;

/// <summary>
/// Transform helpers for SelectCar.
/// </summary>
public static class TransformExtensions
{
	public static void ActivateChildren(this Transform transform)
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The components on inactive children too.
	/// </summary>
	public static T[] GetAllComponentsInChildren<T>(this Transform transform) where T : Component
	{
		return transform.GetComponentsInChildren<T>(true);
	}
}
