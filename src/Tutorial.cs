/*
 * Runs the first-play aim-and-power tutorial, shown only while the saved HatTuto flag is 0. Update
 * makes the arrow glow while the aim is within 10° of the guide. Once CheckArrowAngle accepts an
 * aim, Update makes the leg glow while the force is near 8.2. CheckPower stores the flag and stops
 * Update. TutorialThrow plays a scripted throw, and FinishThrow, 1.25 seconds later, stacks the
 * hat, scores one point and hides the tutorial.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public static Tutorial instance;
	public Animator arrowAnim, legAnim, HatTutoAnim, ManoTutoAnim;
	public SpriteRenderer HatSprite;
	public ParticleSystem particles;
	private Animator particleAnim;
	[System.NonSerialized]
	public bool inTuto;
	private GameObject leg;
	private bool angleSet;
	private Vector3 arrowAngle = new Vector3 (0, 0, -15.2f);
	// Use this for initialization
	void Start () {
		instance = this;
		particleAnim = particles.GetComponent<Animator>();
		if(PlayerPrefs.GetInt("HatTuto", 0) == 0){
			inTuto = true;
		}else{
			gameObject.SetActive(false);
		}
		leg = legAnim.transform.parent.gameObject;
		leg.SetActive(false);
	}

	public void Play () {
		ManoTutoAnim.gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		if(!angleSet){
			if(Vector3.Angle(ArrowController.instance.GetDirection(), arrowAnim.transform.parent.up) < 10){
				arrowAnim.SetBool("Glow", true);
				ManoTutoAnim.SetBool("Tap", true);
			}else{
				arrowAnim.SetBool("Glow", false);
				ManoTutoAnim.SetBool("Tap", false);
			}
		}else{
			// Near means strictly within 1, so a force of 7.5 glows and 9.2 does not.
			if(Mathf.Abs(PowerController.instance.GetForce() - 8.2f) < 1f){
				legAnim.SetBool("Glow", true);
				ManoTutoAnim.SetBool("Tap", true);
			}else{
				legAnim.SetBool("Glow", false);
				ManoTutoAnim.SetBool("Tap", false);
			}
		}
	}

	public bool CheckArrowAngle (Vector3 angle) {
		if(Vector3.Angle(angle, arrowAnim.transform.parent.up) < 10){
			leg.SetActive(true);
			arrowAnim.gameObject.SetActive(false);
			angleSet = true;
			return true;
		}else{
			// A miss shakes the arrow and leaves the aim step open.
			arrowAnim.SetTrigger("Shake");
		}
		return false;
	}

	public bool CheckPower ( float power) {
		// This is the same test as the glow in Update, so a glowing leg means this call passes.
		if(Mathf.Abs(power - 8.2f) < 1f){
			PlayerPrefs.SetInt("HatTuto", 1);
			enabled = false;
			return true;
		}else{
			legAnim.SetTrigger("Shake");
		}
		return false;
	}

	public void TutorialThrow () {
		HatSprite.enabled = false;
		HatTutoAnim.SetTrigger("Throw");
		Invoke("FinishThrow", 1.25f);
		transform.Find("Guides").gameObject.SetActive(false);
	}

	void FinishThrow () {
		HatSprite.enabled = true;
		HatSprite.transform.parent.GetComponent<Animator>().SetTrigger("Spawn");
		inTuto = false;
		HatStacker.instance.AddToStack(HatLauncher.instance.hatRenderer.sprite);
		HatGameManager.instance.eventAddScore.Invoke(1);
		SoundManager.PlayByName("Hat_OnHead");
		HatGameManager.instance.PrepareNextShot();
		ArrowController.instance.SpeedMultiplier(1);
		gameObject.SetActive(false);
	}

}
