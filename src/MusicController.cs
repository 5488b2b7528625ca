/*
 * Takes the AudioSource on its own object, plays it from Start, and lets callers set its volume.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
	public static MusicController instance;

	private AudioSource music;

	// Use this for initialization
	void Start ()
	{
		instance = this;
		music = GetComponent<AudioSource> ();
		music.Play ();
	}

	public void SetVolume (float volume)
	{
		music.volume = volume;
	}
}
