using UnityEngine;

/// <summary>
/// On the launched hat: its first touch each shot lands it on the head or stacked hats (tag "Head"),
/// or knocks the character over and ends the game.
/// </summary>
public class HumanHitDetector : MonoBehaviour
{
	public static HumanHitDetector instance;

	private bool hit;

	// Use this for initialization
	void Start ()
	{
		instance = this;
	}

	public void Reset ()
	{
		hit = false;
	}

	void OnCollisionEnter2D (Collision2D col)
	{
		// A hat already put back for the next shot takes no more touches from this one.
		if (hit || !GetComponent<Rigidbody2D> ().simulated) {
			return;
		}
		hit = true;

		if (col.transform.tag == "Head") {
			HatStacker.instance.AddToStack (HatLauncher.instance.hatRenderer.sprite);
			HatGameManager.instance.AddScore ();
			SoundManager.PlayByName ("Hat_OnHead");
			FaceAnimator.instance.SetWinFace ();
			if (GemSpawner.instance.gem.activeSelf) {
				GemSpawner.instance.GemCatched ();
			}
			HatGameManager.instance.PrepareNextShot ();
		} else {
			RagdollController.instance.ShovelHit ();
			HatStacker.instance.FreeHats ();
			HatGameManager.instance.GameOver ();
		}
	}
}
