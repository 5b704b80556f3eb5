/*
 * On first run, stores a 20-character id under unique_id: the first 20 characters of a new GUID
 * string with its hyphens replaced by 0.
 */
using System;
using UnityEngine;

public class SetUniqueUserID : MonoBehaviour
{
	private void Start()
	{
		string storedId = PlayerPrefs.GetString("unique_id");
		if (storedId == string.Empty || storedId == null)
		{
			char[] chars = Guid.NewGuid().ToString().Replace('-', '0').ToCharArray();
			string uniqueId = string.Empty;
			for (int i = 0; i < 20; i++)
			{
				uniqueId += chars[i];
			}
			Debug.Log("B:" + uniqueId);
			PlayerPrefs.SetString("unique_id", uniqueId);
		}
	}

	private void Update()
	{
	}
}
