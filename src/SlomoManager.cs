using UnityEngine;

public class SlomoManager : MonoBehaviour {

	public static SlomoManager instance;
	private float timer = 0;
	// Use this for initialization
	void Start () {
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		// Time.deltaTime is scaled, so a length of 0.2 at timeScale 0.2 lasts about one real
		// second.
		timer -= Time.deltaTime;
		if(timer <= 0){
			FinishSlowmo();
		}
	}

	void FinishSlowmo () {
		Time.timeScale = 1;
		enabled = false;
	}
	
	public void StartSlomo (float lenght) {
		Time.timeScale = 0.2f;
		timer = lenght;
		enabled = true;
	}
}
