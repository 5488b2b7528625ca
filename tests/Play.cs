using System;
using UnityEngine;
using Xunit;

// The game's state is static, as in Unity, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Drives the start program's scene as a player does.</summary>
static class Play
{
	public static void NewGame (bool tutorial = false)
	{
		Engine.Reset ();
		if (!tutorial) {
			PlayerPrefs.SetInt ("HatTuto", 1);
		}
		Host.Build ();
		WindController.instance.maxWind = 0;
		Physics2D.gravity = new Vector2 (0, -9.81f);
	}

	public static float Angle ()
	{
		float a = ArrowController.instance.transform.rotation.eulerAngles.z;
		return a > 180 ? a - 360 : a;
	}

	public static void TapWhen (Func<bool> ready)
	{
		while (!ready ()) {
			Engine.Frame (Host.FrameTime);
		}
		Engine.Frame (Host.FrameTime, true);
	}

	/// <summary>Aims, powers and launches, then waits for the hat to land or the game to end.</summary>
	public static void Shoot (float angle = -15.2f, float force = 8.2f)
	{
		TapWhen (() => Mathf.Abs (Angle () - angle) < 0.5f);
		TapWhen (() => Mathf.Abs (PowerController.instance.GetForce () - force) < 0.034f);
		while (HatLauncher.instance.hat.simulated && HatGameManager.instance.isPlaying) {
			Engine.Frame (Host.FrameTime);
		}
	}

	public static int Played (string sound) => Host.Sounds.Find (sound).GetComponent<AudioSource> ().played;

	public static int Emitted (string particles) => Host.Particles.Find (particles).GetComponent<ParticleSystem> ().emitted;

	public static float Music => MusicController.instance.GetComponent<AudioSource> ().volume;

	public static int Score => VeltenixFlow.instance.getScore ();
}
