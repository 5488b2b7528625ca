/*
 * Keeps the stack of caught hats on the character's head. AddToStack places each new hat above the
 * current top, parents it to the head and records its local position in positions, a list parallel
 * to hats. FreeHats lets them fall as dynamic bodies. Revive reattaches them as static bodies and
 * enables Update, which eases each hat back toward its recorded spot until FinishRevive snaps them
 * there.
 */
using UnityEngine;
using System.Collections.Generic;

public class HatStacker : MonoBehaviour
{
    public GameObject hatPrefab;

    public static HatStacker instance;

    List<Rigidbody2D> hats;
    List<Vector3> positions;

    [System.NonSerialized]
    public Transform head;

    // Use this for initialization
    void Start()
    {
        instance = this;
        hats = new List<Rigidbody2D>();
        positions = new List<Vector3>();
    }

    public void AddToStack(Sprite hat)
    {
        // Placed 0.2 units along the head's up direction from the top hat, or from the head itself
        // when the stack is empty.
        GameObject aux = Instantiate(hatPrefab, GetTopHat().position + (head.up * 0.2f), head.rotation);
        if (hats.Count == 0) {
            // The first hat gets an extra 0.4, so it sits 0.6 above the head.
            aux.transform.position += head.up * 0.4f;
        }
        aux.transform.SetParent(head);

        aux.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = hat;
        // The sorting order equals the stack index, so each new hat draws over the ones below it.
        aux.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = hats.Count;

        hats.Add(aux.GetComponent<Rigidbody2D>());
        // Recorded after parenting, so the position is relative to the head and is what Revive
        // restores.
        positions.Add(aux.transform.localPosition);
		
		ParticleManager.EmitParticleAt ("SmokePuff", aux.transform.position, 5);
    }
    
    public void Reset ()
    {
        foreach (Rigidbody2D rigi in hats) {
            Destroy (rigi.gameObject);
        }
        hats.Clear ();
        positions.Clear ();
		
		// Turned off so Update stops easing hats toward positions.
		enabled = false;
    }
	
	public void FreeHats ()
	{
		foreach (Rigidbody2D rigi in hats) {
			rigi.bodyType = RigidbodyType2D.Dynamic;
			// Unparenting lets the hats fall independently of the head's motion.
			rigi.transform.SetParent (null);
		}
	}
	
	public Transform GetTopHat ()
	{
		if (hats.Count == 0) {
			return head;
		}
		return hats [hats.Count - 1].transform;
	}
	
	public void Revive ()
	{
		foreach (Rigidbody2D rigi in hats) {
			rigi.transform.SetParent (head);
			rigi.bodyType = RigidbodyType2D.Static;
		}
		
		enabled = true;
	}
	
	public void FinishRevive ()
	{
		for (int i = 0; i < hats.Count; i++) {
			hats [i].transform.localPosition = positions[i];
			
			hats [i].transform.rotation = Quaternion.identity;
		}
		enabled = false;
	}

	void Update ()
	{
		for (int i = 0; i < hats.Count; i++) {
			// Position eases by 10*deltaTime and rotation by 15*deltaTime, with rotation heading
			// to upright in world space.
			hats [i].transform.localPosition = Vector3.Lerp (hats [i].transform.localPosition, positions [i], 10 * Time.deltaTime);
			
			hats [i].transform.rotation = Quaternion.Lerp (hats [i].transform.rotation, Quaternion.identity, 15 * Time.deltaTime);
		}
	}
}
