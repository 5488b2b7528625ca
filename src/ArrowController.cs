/*
 * Swings the aiming arrow back and forth between minAngle and maxAngle while the game is playing,
 * and remembers the angle it stopped at so the next shot can show a marker of the previous aim.
 * Stop freezes it, Reset re-arms it for a new shot, and GetDirection gives the current aim as the
 * arrow's up vector.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour
{
	public GameObject LastArrow;
	public float minAngle;
	public float maxAngle;
	public float rotationSpeed;
	
	private float rotSpeed;
	
	private float angle;
	private bool addAngle = true;
	
	private SpriteRenderer sprite;
	
	/// <summary>
	/// -111 means there was no previous shot, and Reset shows LastArrow only when lastAngle differs
	/// from it.
	/// </summary>
	private float lastAngle = -111;
	
	public static ArrowController instance;
	
	// Use this for initialization
	void Start ()
	{
		instance = this;
		sprite = transform.GetChild (0).GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!HatGameManager.instance.isPlaying) {
			return;
		}
		
		// Ping-pong motion: with rotSpeed 90 and maxAngle 45, an angle starting at 0 reaches the
		// clamp after half a second and then reverses.
		if (addAngle) {
			angle += Time.deltaTime * rotSpeed;
			
			if (angle > maxAngle) {
				angle = maxAngle;
				addAngle = false;
			}
		} else {
			angle -= Time.deltaTime * rotSpeed;
			
			if (angle < minAngle) {
				angle = minAngle;
				addAngle = true;
			}
		}
		
		transform.rotation = Quaternion.Euler (0, 0, angle);
	}
	
	public void Stop ()
	{
		// Disabling the component stops Update, which freezes the rotation where it is.
		enabled = false;
		
		lastAngle = angle;
	}
	
	public Vector3 GetDirection ()
	{
		return transform.up;
	}
	
	public void Reset ()
	{
		enabled = true;
		angle = 0;
		addAngle = true;
		
		sprite.enabled = true;
		
		transform.rotation = Quaternion.Euler (0, 0, angle);
		
		// Restores the base speed and undoes any earlier SpeedMultiplier.
		rotSpeed = rotationSpeed;
		
		if (lastAngle != -111) {
			LastArrow.SetActive (true);
			
			LastArrow.transform.rotation = Quaternion.Euler (0, 0, lastAngle);
		}
	}
	
	public void RemoveLastArrow ()
	{
		lastAngle = -111;
		LastArrow.SetActive (false);
	}
	
	public void SpeedMultiplier (float m)
	{
		// Scales from the base rotationSpeed, so multipliers don't compound; 0.6 on 100 gives 60
		// until the next Reset.
		rotSpeed = rotationSpeed * m;
	}
	
	public void Hide ()
	{
		sprite.enabled = false;
		LastArrow.SetActive (false);
	}
}
