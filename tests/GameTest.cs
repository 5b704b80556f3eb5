// The engine is static, so tests run one at a time, each from a fresh engine and an empty save in
// a new folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest()
	{
		Player.Reset();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")));
		PlayerPrefs.DeleteAll();
	}

	/// <summary>A new object, under parent when one is given.</summary>
	protected static GameObject Make(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	/// <summary>Frames until the condition holds, for what waits on the network.</summary>
	protected static void FramesUntil(Func<bool> condition)
	{
		for (int i = 0; i < 500 && !condition(); i++)
		{
			Player.Frame();
			System.Threading.Thread.Sleep(10);
		}
	}
}
