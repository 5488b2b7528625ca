/*
 * Checks what follows a launch. A hat on target lands, scores, plays its sound and shows a winning
 * face for a while; a short shot knocks the character over, slows time, saves a screenshot, and
 * revive puts it back. Gems, wind bars and floor contacts are checked too. Play.Shoot taps once
 * the arrow and the power bar reach the wanted angle and force, then runs frames until the hat
 * stops simulating or the game ends, so the default -15.2 degrees at 8.2 lands and force 5 misses.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class HitTests
{
	[Fact]
	public void AHatOnTargetLandsAndScores ()
	{
		Play.NewGame ();
		Host.Command ("play");
		Play.Shoot ();
		Assert.Equal (1, Play.Score);
		// The top hat's first child carries the sprite, which is the character's own hat.
		Assert.Equal ("BobHat", HatStacker.instance.GetTopHat ().GetChild (0).GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal (1, Play.Played ("Hat_OnHead"));
		Assert.Equal ("BobWin", FaceAnimator.instance.face.sprite.name);
		Assert.True (ArrowController.instance.enabled);
		// After 0.75 seconds the face is back to the plain head, so the winning face is timed.
		Host.Wait (0.75f);
		Assert.Equal ("BobHead", FaceAnimator.instance.face.sprite.name);

		Play.Shoot ();
		Assert.Equal (2, Play.Score);
	}

	[Fact]
	public void AMissKnocksTheCharacterOverAndReviveStandsItUp ()
	{
		// The file is deleted first so that File.Exists later proves this game wrote it.
		string screenshot = Application.persistentDataPath + "/screenshot.png";
		File.Delete (screenshot);
		Play.NewGame ();
		Host.Command ("play");
		Play.Shoot ();
		// Both references are kept before the miss, which detaches them, so the test can check
		// that revive re-attaches these same transforms.
		Transform hat = HatStacker.instance.GetTopHat ();
		Transform glasses = HatStacker.instance.head.Find ("Glasses");
		Play.Shoot (force: 5);
		Assert.Equal (0.2f, Time.timeScale);
		Assert.Null (hat.parent);
		Assert.Null (glasses.parent);
		Assert.Equal ("BobLose", FaceAnimator.instance.face.sprite.name);
		Assert.False (HatGameManager.instance.isPlaying);
		Assert.Equal (0.5f, Play.Music);
		Host.Wait (2);
		Assert.True (File.Exists (screenshot));
		Assert.True (Camera.main.transform.position.x > 0);

		Host.Command ("revive");
		// Revive keeps the score at 1 rather than resetting it, and the next shot still counts.
		Host.Wait (2.1f);
		Assert.Equal (1, Play.Score);
		Assert.Equal (HatStacker.instance.head, hat.parent);
		Assert.Equal (HatStacker.instance.head, glasses.parent);
		Assert.True (ArrowController.instance.enabled);
		Play.Shoot ();
		Assert.Equal (2, Play.Score);

		Host.Command ("restart");
		Assert.Equal (0, Play.Score);
	}

	[Fact]
	public void AGemShownAfterItsShotsGivesACoinAtTheNextLanding ()
	{
		Play.NewGame ();
		// With pointsForGem 2 the gem is already shown after one landing, and the next landing
		// collects it: one coin, one Gem burst, and the gem hidden.
		GemSpawner.instance.pointsForGem = 2;
		Host.Command ("play");
		Play.Shoot ();
		Assert.True (GemSpawner.instance.gem.activeSelf);
		Play.Shoot ();
		Assert.Equal (1, SaveGameSystem.instance.getCoins ());
		Assert.Equal (1, Play.Emitted ("Gem"));
		Assert.False (GemSpawner.instance.gem.activeSelf);
	}

	[Fact]
	public void EachShotGetsAWindShownOnItsBar ()
	{
		Play.NewGame ();
		// Each bar shows the wind on its side as a fraction of maxWind, with Physics2D.gravity.x
		// read as the wind: -1 gives left 0.5 and right 0. Each new shot must also get a wind
		// other than the last.
		WindController.instance.maxWind = 2;
		float last = 0;
		for (int i = 0; i < 3; i++) {
			HatGameManager.instance.PrepareNextShot ();
			float wind = Physics2D.gravity.x;
			Assert.NotEqual (last, wind);
			Assert.Equal (wind < 0 ? -wind / 2 : 0, WindController.instance.left.value, 0.001f);
			Assert.Equal (wind > 0 ? wind / 2 : 0, WindController.instance.right.value, 0.001f);
			last = wind;
		}
	}

	[Fact]
	public void FastFloorHitsSoundAndTheShadowFollowsTheBody ()
	{
		Play.NewGame ();
		Host.Command ("play");
		Play.Shoot (force: 5);
		Assert.Equal (1, Play.Played ("Hat_HitFloor"));
		Host.Wait (1.5f);
		Assert.Equal (1, Play.Played ("Char_HitFloor"));
		int hits = Play.Played ("Hat_HitFloor");
		// Setting the position gives the hat no speed, so this contact with the floor must leave
		// the sound count unchanged.
		HatLauncher.instance.hat.transform.position = new Vector3 (-3, -1.29f);
		Host.Wait (0.5f);
		Assert.Equal (hits, Play.Played ("Hat_HitFloor"));

		Rigidbody2D body = RagdollController.instance.cuerpo;
		Transform shadow = body.transform.parent.parent.Find ("Shadow");
		// Kinematic stops gravity from moving the body away from the placed pose before the shadow
		// is read.
		body.bodyType = RigidbodyType2D.Kinematic;
		body.transform.position = new Vector3 (4, 0);
		body.transform.rotation = Quaternion.Euler (0, 0, 90);
		Host.Wait (0.1f);
		Assert.Equal (4, shadow.position.x);
		Assert.Equal (0.61f, shadow.localScale.x, 0.001f);
	}
}
