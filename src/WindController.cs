/*
 * SetWind picks a random horizontal gravity within ±maxWind and keeps the vertical at −9.81. It
 * fills the matching side's bar with the wind's fraction, so −1 against a maxWind of 2 sets left
 * to 0.5.
 */
using UnityEngine;

public class WindController : MonoBehaviour {
	
	public static WindController instance;
	public UIProgressBar left, right;
	private Vector2 gravity;
	public float maxWind = 2f;
	void Start () {
		instance = this;
		gravity = new Vector2 (0f, -9.81f);
	}
	
	public void SetWind () {
		gravity.x = Random.Range(-maxWind, maxWind);
		Physics2D.gravity = gravity;
		if(gravity.x < 0){
			right.value = 0;
			left.value = gravity.x / maxWind * -1;
		}else{
			left.value = 0;
			right.value = gravity.x / maxWind;
		}
	}
}
