using UnityEngine;

/// <summary>
/// Each tap takes the next step of a shot: the first stops the arrow, the second launches the hat.
/// </summary>
public class InputController : MonoBehaviour
{
	public static InputController instance;

	private int step;

	// Use this for initialization
	void Start ()
	{
		instance = this;
	}

	// Update is called once per frame
	void Update ()
	{
		if (!HatGameManager.instance.isPlaying || !Input.GetMouseButtonDown (0)) {
			return;
		}

		// In the tutorial a tap counts only when it is near the guide.
		bool inTuto = Tutorial.instance.inTuto;

		if (step == 0) {
			if (inTuto && !Tutorial.instance.CheckArrowAngle (ArrowController.instance.GetDirection ())) {
				return;
			}
			ArrowController.instance.Stop ();
			PowerController.instance.PopShovel ();
			step = 1;
		} else if (step == 1) {
			if (inTuto && !Tutorial.instance.CheckPower (PowerController.instance.GetForce ())) {
				return;
			}
			PowerController.instance.enabled = false;
			if (inTuto) {
				Tutorial.instance.TutorialThrow ();
			} else {
				HatLauncher.instance.Launch (ArrowController.instance.GetDirection (), PowerController.instance.GetForce ());
			}
			ArrowController.instance.Hide ();
			HatLauncher.instance.spawned++;
			step = 2;
		}
	}

	public void Reset ()
	{
		step = 0;
	}
}
