/*
 * Follows body's x at a fixed height and, if resize is on, widens as the body tilts.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {

	public Transform body;
	private Vector3 pos;
	private Vector3 scale;
	private float bodyRot;
	public bool resize = true;

	// Use this for initialization
	void Start () {
		pos = transform.position;
		scale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		pos.x = body.position.x;
		transform.position = pos;
		if(!resize){return;}
		bodyRot = Vector3.Angle(Vector3.up, body.up);
		if(bodyRot > 90){
			bodyRot = Vector3.Angle(Vector3.down, body.up);
		}
		// Tilt folds to 0–90°, so the width runs from 0.25 upright to 0.61 lying flat.
		scale.x = 0.25f + bodyRot / 250;
		transform.localScale = scale;
	}
}
