/*
 * Switches the character between its Animator pose and a physics ragdoll and back. Ragdolea hands
 * every child Rigidbody2D to physics. SavePositions keeps only its first snapshot of the pose, in
 * world space for the first body and local space for the rest, and UnRagdoll and LerpGetUp restore
 * that snapshot. Revive turns on Update, which for one second pulls the torso upright, then makes
 * the bodies kinematic and eases each part to the snapshot for another second. FinishRevive then
 * switches Update off and readies the next shot. Update also keeps the revive halo and sparkle at
 * the torso's x.
 */
using UnityEngine;

public class RagdollController : MonoBehaviour {

	public static RagdollController instance;
	[System.NonSerialized]
	public Animator anim;
	public Rigidbody2D leg;
	public Rigidbody2D cuerpo;
	private Rigidbody2D [] bodies;  
	private Vector3 [] positions;
	private Quaternion [] rotations;
	private Vector3 startBodyPosition;
	private float actualBodyRotation;
	private float startBodyRot;
	private bool positionsSet;
	private float reviveTime = 3f;
	private ParticleSystem.EmissionModule em;
	private Vector3 haloPos;
	// Use this for initialization
	void Start () {
		instance = this;
		anim = GetComponent<Animator>();
    	bodies = GetComponentsInChildren<Rigidbody2D>();
        positions = new Vector3[bodies.Length];
        rotations = new Quaternion[bodies.Length];  
		startBodyPosition = cuerpo.transform.position;
		em = HatGameManager.instance.reviveSparkle.emission;
		haloPos = HatGameManager.instance.reviveSparkle.transform.position;
		// Update stays off until Revive, since it only drives the get-up sequence.
		enabled = false;
		positionsSet = false;
		StaticBodies();
	}
	
	/// <summary>
	/// Moves no bodies until SavePositions has run. Accessory-tagged parts keep their place unless
	/// accessories is true, and the Animator is re-enabled and reset either way.
	/// </summary>
	public void UnRagdoll (bool accessories = false ) {
		if(positionsSet){
			for(int i = 0; i < bodies.Length; i++){
				bodies[i].bodyType = RigidbodyType2D.Kinematic;
				bodies[i].interpolation = RigidbodyInterpolation2D.None;
				if(i == 0){
					bodies[i].transform.position = positions[i];
					bodies[i].transform.rotation = rotations[i];
				}else{
					if(!accessories && bodies[i].transform.tag == "Accessory"){continue;}
					bodies[i].transform.localPosition = positions[i];
					bodies[i].transform.localRotation = rotations[i];
				}
			}
		}
        anim.enabled = true;
        anim.SetTrigger("Reset");
	}

	public void Ragdolea () {
		if(HatGameManager.instance.slowmo){
			// The countdown uses scaled time, so at timeScale 0.2 it lasts about one real second.
			SlomoManager.instance.StartSlomo(0.2f);
		}
		anim.enabled = false;
		Accessories.instance.Detach();
        foreach (Rigidbody2D rb in GetComponentsInChildren<Rigidbody2D>()) {
            rb.bodyType = RigidbodyType2D.Dynamic;
            // Head-tagged parts other than Cabeza get a random push of magnitude below 650, in any
            // direction.
            if(rb.transform.tag == "Head" && rb.transform.name != "Cabeza"){
				rb.AddForce(Random.insideUnitCircle * 650);
			}
            rb.interpolation = RigidbodyInterpolation2D.Interpolate;
        }
		PowerController.instance.UnpopShovel();
		CameraZoomer.instance.Zoom();
		Invoke("TakeScreen", 0.5f);
		FaceAnimator.instance.SetLoseFace();
	}

	void TakeScreen (){
		HatGameManager.instance.eventTakeScreenshot.Invoke();
	}

	public void SavePositions () {
		if(positionsSet){return;};
		positionsSet = true;
		for(int i = 0; i < bodies.Length; i++){
			if(i == 0){
				positions[i] = bodies[i].transform.position;
				rotations[i] = bodies[i].transform.rotation;
			}else{
				positions[i] = bodies[i].transform.localPosition;
				rotations[i] = bodies[i].transform.localRotation;
			}
		}
	}

	public void ShovelHit () {
		Ragdolea();
		// Random.Range with ints excludes the max, so the upward push is between 3500 and 5999.
		leg.AddForce(new Vector2(1000, Random.Range(3500, 6000)));
	}

	void Update () {
		// Revive sets reviveTime to 2. Above 1 this runs the torso phase, and below 1 it runs the
		// pose phase.
		if(reviveTime < 1){
			LerpGetUp();
		}else{
			RagdollGetUp();
		}

		haloPos.x = cuerpo.transform.position.x;
		HatGameManager.instance.reviveHalo.transform.position = haloPos;
		HatGameManager.instance.reviveSparkle.transform.position = haloPos;
	}

	void RagdollGetUp () {
		cuerpo.MovePosition(Vector3.Lerp(cuerpo.transform.position, startBodyPosition, 12*Time.deltaTime));
		actualBodyRotation = Mathf.Lerp(actualBodyRotation, startBodyRot, 3*Time.deltaTime);
		cuerpo.MoveRotation(actualBodyRotation);
		reviveTime -= Time.deltaTime;

		// Kinematic bodies stop physics from fighting the transform lerps of the next phase.
		if(reviveTime <= 1){
			HatStacker.instance.Revive();
			Accessories.instance.Revive();
			StaticBodies();
		}
	}

	public void StaticBodies () {
		foreach(Rigidbody2D rb in bodies){
			if(rb.transform.tag == "Accessory"){continue;}
			rb.interpolation = RigidbodyInterpolation2D.None;
            rb.bodyType = RigidbodyType2D.Kinematic;
		}
	}

	void LerpGetUp () {
		for(int i = 0; i < bodies.Length; i++){
			if(bodies[i].transform.tag == "Accessory"){continue;}
			if(i == 0){
				bodies[i].transform.position = Vector3.Lerp(bodies[i].transform.position, positions[i], 10 * Time.deltaTime);
				bodies[i].transform.rotation = Quaternion.Lerp(bodies[i].transform.rotation, rotations[i], 15 * Time.deltaTime);
			}else{
				bodies[i].transform.localPosition = Vector3.Lerp(bodies[i].transform.localPosition, positions[i], 3 * Time.deltaTime);
				bodies[i].transform.localRotation = Quaternion.Lerp(bodies[i].transform.localRotation, rotations[i], 10 * Time.deltaTime);
			}
		}
		reviveTime -= Time.deltaTime;
		if(reviveTime <= 0){
			anim.SetTrigger("HardReset");
			FinishRevive();
		}
	}

	public void Revive () {
		// The character is not ragdolled, so there is nothing to animate.
		if(anim.enabled){
			FinishRevive();
			return;
		}
		reviveTime = 2f;
		enabled = true;
		actualBodyRotation = cuerpo.transform.rotation.eulerAngles.z;
		// Picks the nearer upright angle, so a z of 350 turns on to 360 instead of back through 0.
		if(actualBodyRotation <= 180){
			startBodyRot = 0;
		}else{
			startBodyRot = 360;
		}
		em.enabled = true;
	}

	void FinishRevive () {
		enabled = false;
		// Called without accessories, so accessory parts are not snapped back here.
		UnRagdoll();
		HatStacker.instance.FinishRevive();
		Accessories.instance.Reset();
		HatGameManager.instance.PrepareNextShot();
		em.enabled = false;
	}

}
