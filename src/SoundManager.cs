using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the child AudioSource whose name is asked for.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private Dictionary<string, AudioSource> sounds;

	private static SoundManager instance;

	// Use this for initialization
	void Start ()
	{
		instance = this;

		sounds = new Dictionary<string, AudioSource> ();

		foreach (AudioSource source in transform.GetComponentsInChildren<AudioSource>()) {
			sounds.Add (source.transform.name, source);
		}
	}

	public static void PlayByName (string soundName)
	{
		instance.sounds [soundName].Play ();
	}
}
