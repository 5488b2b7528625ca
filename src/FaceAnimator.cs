/*
 * Swaps the character's head sprite between its normal, winning and losing faces. Update reverts
 * the win face after 0.7 seconds, while the lose face stays until Reset. face must be assigned
 * before any call.
 */
using UnityEngine;

public class FaceAnimator : MonoBehaviour
{
	public static FaceAnimator instance;
	
	[System.NonSerialized]
	public SpriteRenderer face;
	
	// Use this for initialization
	void Start ()
	{
		instance = this;
		enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs only while enabled, which SetWinFace switches on and Reset switches off.
		winTime -= Time.deltaTime;
		
		if (winTime <= 0) {
			Reset ();
		}
	}
	
	private float winTime;
	
	public void SetWinFace ()
	{
		enabled = true;
		
		face.sprite = HatGameManager.instance.actualChar.headWin;
		winTime = 0.7f;
	}
	
	public void SetLoseFace ()
	{
		face.sprite = HatGameManager.instance.actualChar.headLose;
	}
	
	public void Reset ()
	{
		enabled = false;
		
		face.sprite = HatGameManager.instance.actualChar.head;
		
		winTime = 0;
	}
}
