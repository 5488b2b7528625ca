/*
 * Checks aiming and the hat supply. The first tap stops the arrow and brings up the power bar, and
 * the second launches the hat with the arrow's direction times the power. The next shot shows the
 * last angle on a separate arrow. In the tutorial a tap counts only at the set angle and power.
 * Over four shots the hats come as the character's own, then the others in any order, then the
 * special one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShotTests
{
	[Fact]
	public void TheHatLeavesAlongTheStoppedArrowAndTheNextShotShowsTheLastAngle ()
	{
		Play.NewGame ();
		Host.Command ("play");
		Play.TapWhen (() => Play.Angle () > 20);
		float angle = Play.Angle ();
		Host.Wait (0.5f);
		// Half a second after the tap the angle is unchanged, so the stopped arrow holds still.
		Assert.Equal (angle, Play.Angle ());
		Assert.True (PowerController.instance.shovel.activeSelf);
		Assert.True (PowerController.instance.GetForce () > 4.2f);

		Play.TapWhen (() => PowerController.instance.GetForce () > 10);
		Vector3 launch = ArrowController.instance.GetDirection () * PowerController.instance.GetForce ();
		Vector2 velocity = HatLauncher.instance.hat.velocity;
		Assert.Equal (launch.x, velocity.x, 0.01f);
		// y gets a wider tolerance than x because gravity acts on y during the frame that launches
		// the hat, while NewGame sets the wind to zero.
		Assert.Equal (launch.y, velocity.y, 0.2f);
		Assert.False (ArrowController.instance.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled);

		HatGameManager.instance.PrepareNextShot ();
		Assert.True (ArrowController.instance.LastArrow.activeSelf);
		Assert.Equal (angle, ArrowController.instance.LastArrow.transform.rotation.eulerAngles.z, 0.01f);
	}

	[Fact]
	public void TheTutorialTakesOnlyTheRightAngleAndPowerAndItsThrowScores ()
	{
		Play.NewGame (tutorial: true);
		Host.Command ("play");
		Assert.True (Tutorial.instance.ManoTutoAnim.gameObject.activeSelf);
		Host.Command ("tap");
		Assert.True (ArrowController.instance.enabled);
		Play.TapWhen (() => Mathf.Abs (Play.Angle () + 15.2f) < 0.5f);
		// The tap at -15.2 degrees was taken, so the arrow stops; the next tap comes at whatever
		// the power happens to be and must launch nothing.
		Assert.False (ArrowController.instance.enabled);
		Host.Command ("tap");
		Assert.Equal (0, HatLauncher.instance.spawned);

		Play.TapWhen (() => Mathf.Abs (PowerController.instance.GetForce () - 8.2f) < 0.05f);
		// NewGame left HatTuto unset, so reading 1 here proves that finishing the tutorial saved
		// it.
		Host.Wait (1.3f);
		Assert.Equal (1, Play.Score);
		Assert.Equal ("BobHat", HatStacker.instance.GetTopHat ().GetChild (0).GetComponent<SpriteRenderer> ().sprite.name);
		Assert.False (Tutorial.instance.inTuto);
		Assert.Equal (1, PlayerPrefs.GetInt ("HatTuto", 0));
	}

	[Fact]
	public void HatsComeTheCharactersOwnFirstThenTheOthersWithoutRepeatsThenTheSpecial ()
	{
		Play.NewGame ();
		Host.Command ("play");
		var hats = new List<string> ();
		for (int i = 0; i < 4; i++) {
			hats.Add (HatLauncher.instance.hatRenderer.sprite.name);
			// Two taps aim and launch at whatever angle is showing, and PrepareNextShot moves on
			// without waiting for a landing.
			Host.Command ("tap");
			Host.Command ("tap");
			HatGameManager.instance.PrepareNextShot ();
		}
		Assert.Equal ("BobHat", hats [0]);
		// The two other hats may come in either order, so they are sorted before comparing.
		Assert.Equal (new[] { "AnnHat", "BobHat" }, hats.Skip (1).Take (2).OrderBy (h => h));
		Assert.Equal ("SpecialHat", hats [3]);
	}
}
