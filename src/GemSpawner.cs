/*
 * Counts shots and activates the gem once the count reaches pointsForGem. Catching the gem awards
 * one coin, emits a particle at the top hat and resets the count.
 */
using UnityEngine;

public class GemSpawner : MonoBehaviour
{
	public static GemSpawner instance;
	
	public GameObject gem;

	private int shots;
	public int pointsForGem = 4;
	
	// Use this for initialization
	void Start ()
	{
		instance = this;
	}
	
	public void AddShot ()
	{
		shots++;
		// Uses equality, so the gem appears once per reset and later shots past the threshold
		// don't spawn it again.
		if (shots == pointsForGem) {
			SpawnGem ();
		}
	}
	
	public void Reset ()
	{
		shots = 0;
		gem.SetActive (false);
	}
	
	private Vector3 position = Vector3.zero;
	
	private void SpawnGem ()
	{
		gem.SetActive (true);
	}

	public void GemCatched ()
	{
		HatGameManager.instance.eventAddCoins.Invoke (1);
		ParticleManager.EmitParticleAt ("Gem", HatStacker.instance.GetTopHat ().position, 1);
		
		Reset ();
	}
}
