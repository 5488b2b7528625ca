using UnityEngine;

/// <summary>
/// Swings the force between minForce and maxForce while the power is chosen, with the shovel shown.
/// </summary>
public class PowerController : MonoBehaviour
{
	public GameObject shovel;
	public float minForce;
	public float maxForce;
	public float powerSpeed;

	private float force;
	private bool addForce = true;

	public static PowerController instance;

	// Use this for initialization
	void Start ()
	{
		instance = this;
		enabled = false;
	}

	// Update is called once per frame
	void Update ()
	{
		force += Time.deltaTime * (addForce ? powerSpeed : -powerSpeed);

		if (force > maxForce) {
			force = maxForce;
			addForce = false;
		} else if (force < minForce) {
			force = minForce;
			addForce = true;
		}
	}

	public void PopShovel ()
	{
		enabled = true;
		shovel.SetActive (true);
	}

	public void UnpopShovel ()
	{
		shovel.SetActive (false);
	}

	public float GetForce ()
	{
		return force;
	}

	public void Reset ()
	{
		enabled = false;
		force = minForce;
		addForce = true;
		UnpopShovel ();
	}
}
