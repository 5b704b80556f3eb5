using UnityEngine;

/// <summary>
/// Plays one of the AudioSources of its object, picked at random.
/// </summary>
public class RandomSound : MonoBehaviour
{
	public void Play()
	{
		AudioSource[] sources = GetComponents<AudioSource>();
		sources[Random.Range(0, sources.Length)].Play();
	}
}
