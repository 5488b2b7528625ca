/*
 * Spawns and throws the hat. Reset parks it at its start position as a kinematic, unsimulated body
 * and picks its sprite, and Launch hands it to physics with a velocity. Apart from the round's
 * first hat, sprites come from a pool of every character's hat, drawn at random without
 * replacement and refilled when empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class HatLauncher : MonoBehaviour
{
	public Rigidbody2D hat;
	
	public Sprite specialHat;
	public GameObject specialFx;

	public static HatLauncher instance;
	
	private Vector3 startPos;
	private float startRot;
	
	[System.NonSerialized]
	public bool special;
	
	public int spawned;
	
	public int SHQuant = 3;
	
	public SpriteRenderer hatRenderer;

	private List<Sprite> hats;

	// Use this for initialization
	void Start ()
	{
		instance = this;
		
		startPos = hat.transform.position;
		startRot = hat.rotation;

		hats = new List<Sprite> ();
	}
	
	public void Reset ()
	{
		// Kinematic and unsimulated, so the hat hangs in place until Launch.
		hat.isKinematic = true;
		hat.simulated = false;
		
		hat.transform.rotation = Quaternion.Euler (0, 0, 180);
		hat.transform.position = startPos;
		hat.transform.GetComponent<Animator> ().SetTrigger ("Spawn");
		
		if (HatGameManager.instance.isPlaying) {
			SoundManager.PlayByName ("Hat_Spawn");
		}
		
		GetRandomHat ();
		
		// With SHQuant 3, a spawned count of 3 makes this hat special and zeroes the count; the
		// next Reset below the threshold clears the special state.
		if (spawned >= SHQuant) {
			spawned = 0;
			if (!special) {
				special = true;
				specialFx.SetActive (true);
			}
		} else if (special) {
			special = false;
			specialFx.SetActive (false);
		}
		// The special sprite overrides the one GetRandomHat just chose.
		if (special) {
			hatRenderer.sprite = specialHat;
		}
	}

	private void SetHatList ()
	{
		hats.Clear ();
		foreach (HatChar hc in VeltenixFlow.instance.configuration.characters) {
			hats.Add (hc.hat);
		}
	}
	
	public void GetRandomHat ()
	{
		// While spawned is 0, the current character's hat is used and the pool is left untouched.
		if (spawned == 0) {
			hatRenderer.sprite = HatGameManager.instance.actualChar.hat;
			return;
		}

		if (hats.Count == 0) {
			SetHatList ();
		}
		// Removing the drawn entry makes every pooled hat appear once before SetHatList refills
		// the pool.
		int index = Random.Range (0, hats.Count);
		hatRenderer.sprite = hats [index];
		hats.RemoveAt (index);
	}
	
	public void ResetSpawned ()
	{
		spawned = 0;
		special = false;
		specialFx.SetActive (false);
		SetHatList ();
	}

	public void Launch (Vector3 direction, float force)
	{
		hat.isKinematic = false;
		hat.simulated = true;
		hat.velocity = direction * force;
		// A fixed spin of -500 degrees per second, which is clockwise in Unity 2D.
		hat.angularVelocity = -500;
	}
}
