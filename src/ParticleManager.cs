/*
 * Indexes child particle systems by object name and emits bursts of them at a world position
 * through static methods, optionally with a scale and start color. Start must have run before any
 * call, because every method goes through the static instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleManager : MonoBehaviour
{
	private Dictionary<string, ParticleSystem> particles;

    private static ParticleManager instance;
	
	// Use this for initialization
	void Start ()
	{
		instance = this;
		
		particles = new Dictionary<string, ParticleSystem> ();
		
		foreach (ParticleSystem psChild in transform.GetComponentsInChildren<ParticleSystem>()) {
			// Dictionary.Add throws on a duplicate key, so each child particle system needs a
			// unique name.
			particles.Add (psChild.transform.name, psChild);
		}
	}
	
	public static void EmitParticleAt (string particleName, Vector3 pos, int ammount)
	{
		// Passes size 1, which resets any scale left by an earlier sized call.
		EmitParticleAt (particleName, pos, 1, ammount);
	}
	
	public static void EmitParticleAt (string particleName, Vector3 pos, float size, int ammount)
	{
		// An unknown name makes the dictionary indexer throw KeyNotFoundException.
		instance.particles [particleName].transform.localScale = Vector3.one * size;
		instance.particles [particleName].transform.position = pos;
		
		instance.particles [particleName].Emit (ammount);
	}
	
	public static void EmitParticleAt (string particleName, Vector3 pos, float size, int ammount, Color color)
	{
		// The color stays set on the system for later calls that don't pass one.
		instance.particles [particleName].startColor = color;
		EmitParticleAt (particleName, pos, size, ammount);
	}
}
