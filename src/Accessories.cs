using UnityEngine;

/// <summary>
/// The character's bodies tagged "Accessory": they fall off when it is knocked over and ease back on
/// revive.
/// </summary>
public class Accessories : MonoBehaviour
{
	public static Accessories instance;

	private Rigidbody2D[] items;
	private Transform[] parents;
	private Vector3[] positions;
	private Quaternion[] rotations;

	// Use this for initialization
	void Start ()
	{
		instance = this;
		items = System.Array.FindAll (GetComponentsInChildren<Rigidbody2D> (), rigi => rigi.transform.tag == "Accessory");
		parents = new Transform[items.Length];
		positions = new Vector3[items.Length];
		rotations = new Quaternion[items.Length];

		for (int i = 0; i < items.Length; i++) {
			parents [i] = items [i].transform.parent;
			positions [i] = items [i].transform.localPosition;
			rotations [i] = items [i].transform.localRotation;
		}

		// Update is only needed while a revive eases the accessories back.
		enabled = false;
	}

	public void Detach ()
	{
		foreach (Rigidbody2D rigi in items) {
			rigi.bodyType = RigidbodyType2D.Dynamic;
			rigi.transform.SetParent (null);
		}
	}

	public void Revive ()
	{
		for (int i = 0; i < items.Length; i++) {
			items [i].bodyType = RigidbodyType2D.Kinematic;
			items [i].transform.SetParent (parents [i]);
		}
		enabled = true;
	}

	public void Reset ()
	{
		Revive ();
		for (int i = 0; i < items.Length; i++) {
			items [i].transform.localPosition = positions [i];
			items [i].transform.localRotation = rotations [i];
		}
		enabled = false;
	}

	// Update is called once per frame
	void Update ()
	{
		for (int i = 0; i < items.Length; i++) {
			items [i].transform.localPosition = Vector3.Lerp (items [i].transform.localPosition, positions [i], 10 * Time.deltaTime);
			items [i].transform.localRotation = Quaternion.Lerp (items [i].transform.localRotation, rotations [i], 15 * Time.deltaTime);
		}
	}
}
