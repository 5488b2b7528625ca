/*
 * Plays a floor-hit sound when a collision faster than 1 unit per second involves a Player, Hat or
 * Head tag, then mutes further hits for 0.07 seconds.
 */
using UnityEngine;

public class RagdollHitSoundMaker : MonoBehaviour {

	private float delayTime;

	void Update () {
		if(delayTime > 0){
			delayTime -= Time.deltaTime;
		}
	}

	void OnCollisionEnter2D (Collision2D col) {
		if(delayTime <= 0){
			if(col.relativeVelocity.magnitude > 1f){
				if(col.transform.tag == "Player"){
					SoundManager.PlayByName("Char_HitFloor");
				}
				if(col.transform.tag == "Hat" || col.transform.tag == "Head"){
					SoundManager.PlayByName("Hat_HitFloor");
				}
				delayTime = 0.07f;
			}
		}
	}
}
