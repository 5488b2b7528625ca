/*
 * Builds in code every object and component the game's scripts expect, links them through their
 * public fields, then drives the game one 1/60 s frame at a time through Engine.Frame. Build must
 * come first, because Command and Status read the static instance fields that the components'
 * Start methods set. Command checks a whole typed line, then presses the matching VeltenixFlow
 * button or sets the tap flag. It runs a frame and answers with Status, one line of state read
 * back from those instances.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Unity's part: builds in code what the game's scene holds, runs its frames at 60 a second and takes
/// the menu's buttons as typed commands.
/// </summary>
public static class Host
{
	public const float FrameTime = 1 / 60f;
	public const string Usage = "usage: tap | wait SECONDS | play | revive | restart | char N | sound on|off";
	/// <summary>The parents of the sounds and of the particles, for a caller that checks what played.</summary>
	public static Transform Sounds, Particles;
	/// <summary>
	/// SoundManager indexes its child AudioSources by object name, so a sound the game plays by a
	/// name not made here fails in that lookup.
	/// </summary>
	static readonly string[] sounds = { "Hat_OnHead", "Hat_Spawn", "Hat_HitFloor", "Char_HitFloor", "Char_Revive", "Firework" };

	static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
	{
		var go = new GameObject (name) { tag = tag };
		go.transform.SetParent (parent);
		go.transform.localPosition = new Vector3 (x, y);
		return go;
	}

	static T Add<T> (string name, Transform parent = null, float x = 0, float y = 0) where T : Component, new()
	{
		return Make (name, parent, x, y).AddComponent<T> ();
	}

	/// <summary>
	/// Kinematic keeps the body out of the engine's moving set, so it neither falls nor moves until
	/// code makes it Dynamic, yet its box still blocks, and is hit by, the bodies that do move.
	/// </summary>
	static Rigidbody2D Body (string name, Transform parent, float x, float y, float width, float height, string tag)
	{
		GameObject go = Make (name, parent, x, y, tag);
		go.AddComponent<BoxCollider2D> ().size = new Vector2 (width, height);
		Rigidbody2D body = go.AddComponent<Rigidbody2D> ();
		body.isKinematic = true;
		return body;
	}

	static Sprite Blank (string name)
	{
		return new Sprite { name = name };
	}

	/// <summary>The character's prefab stands on the floor right of the launcher, under the tutorial's throw.</summary>
	static HatChar Character (string name, int minSky, int maxSky)
	{
		// The root stands at y -1.5, the top of the floor (centre -2.5, height 2), and at x 2.9,
		// the same x as the gem.
		GameObject root = Make (name, null, 2.9f, -1.5f);
		GameObject ragdoll = Make ("Ragdoll", root.transform);
		ragdoll.AddComponent<Animator> ();
		RagdollController controller = ragdoll.AddComponent<RagdollController> ();
		ragdoll.AddComponent<Accessories> ();
		controller.cuerpo = Body ("Cuerpo", ragdoll.transform, 0, 1.25f, 0.8f, 1.5f, "Player");
		// Tagged "Head", the tag HumanHitDetector counts as a landing; its centre is at world y
		// 1.0 (root -1.5, body +1.25, head +1.25), so its box spans 0.5 to 1.5.
		Rigidbody2D head = Body ("Cabeza", controller.cuerpo.transform, 0, 1.25f, 1, 1, "Head");
		head.gameObject.AddComponent<SpriteRenderer> ();
		Body ("Glasses", head.transform, 0.2f, 0, 0.3f, 0.2f, "Accessory");
		// At world y -1.25 (body -0.25, leg -1), the 0.5-high leg spans -1.5 to -1.0, from the
		// floor's top to the body's bottom; its tag is not "Head", so a hat touching it ends the
		// game.
		controller.leg = Body ("Pierna", controller.cuerpo.transform, 0, -1, 0.3f, 0.5f, "Untagged");
		controller.leg.mass = 10;
		Add<Shadow> ("Shadow", root.transform).body = controller.cuerpo.transform;
		return new HatChar {
			name = name, prefab = Engine.Prefab (root), hat = Blank (name + "Hat"), head = Blank (name + "Head"),
			headLose = Blank (name + "Lose"), headWin = Blank (name + "Win"), minRandomSky = minSky, maxRandomSky = maxSky
		};
	}

	/// <summary>Builds the scene and runs its first two frames: every Start, the flow's reset, the character's Start.</summary>
	public static void Build ()
	{
		VeltenixFlow flow = Add<VeltenixFlow> ("VeltenixFlow");
		GameObject cam = Make ("Main Camera");
		cam.AddComponent<Camera> ();
		cam.AddComponent<CameraZoomer> ();
		HatGameManager manager = Add<HatGameManager> ("HatGameManager");
		manager.reviveHalo = Add<ParticleSystem> ("ReviveHalo", manager.transform);
		manager.reviveSparkle = Add<ParticleSystem> ("ReviveSparkle", manager.transform);
		flow.game = manager;
		flow.configuration = new VeltenixFlow.Configuration { characters = new Character[] { Character ("Bob", 0, 2), Character ("Ann", 2, 3) } };

		GameObject services = Make ("Services");
		services.AddComponent<SaveGameSystem> ();
		services.AddComponent<GameServices> ();
		services.AddComponent<SlomoManager> ();
		services.AddComponent<AudioSource> ();
		services.AddComponent<MusicController> ();
		ParticleManager particles = Add<ParticleManager> ("Particles");
		foreach (string n in new[] { "Gem", "Firework", "SmokePuff" }) {
			Add<ParticleSystem> (n, particles.transform);
		}
		Particles = particles.transform;
		SoundManager soundManager = Add<SoundManager> ("Sounds");
		foreach (string n in sounds) {
			Add<AudioSource> (n, soundManager.transform);
		}
		Sounds = soundManager.transform;
		BackgroundSelector backgrounds = Add<BackgroundSelector> ("Backgrounds");
		backgrounds.backs = Enumerable.Range (0, 3).Select (i => new BackgroundSelector.Background {
			skyColor = new Color (0.2f * i, 0.5f, 1), background = Make ("Back" + i, backgrounds.transform)
		}).ToArray ();
		Array.ForEach (backgrounds.backs, b => b.background.SetActive (false));

		ArrowController arrow = Add<ArrowController> ("Arrow");
		Add<SpriteRenderer> ("ArrowSprite", arrow.transform, 0, 1);
		arrow.LastArrow = Make ("LastArrow");
		arrow.minAngle = -45;
		arrow.maxAngle = 45;
		arrow.rotationSpeed = 50;
		PowerController power = Add<PowerController> ("Power");
		power.shovel = Make ("Shovel", power.transform);
		// With these values, one sweep of the force from 4.2 to 12.2 at 4 a second takes 8 / 4 = 2
		// s, or 120 host frames, before PowerController.Update turns it back.
		power.minForce = 4.2f;
		power.maxForce = 12.2f;
		power.powerSpeed = 4;
		Make ("Input").AddComponent<InputController> ();

		HatLauncher launcher = Add<HatLauncher> ("HatLauncher");
		launcher.hat = Body ("Hat", null, 0, 0, 0.8f, 0.4f, "Hat");
		launcher.hat.gameObject.AddComponent<Animator> ();
		launcher.hat.gameObject.AddComponent<HumanHitDetector> ();
		launcher.hatRenderer = launcher.hat.gameObject.AddComponent<SpriteRenderer> ();
		launcher.specialHat = Blank ("SpecialHat");
		launcher.specialFx = Make ("SpecialFx", launcher.hat.transform);
		HatStacker stacker = Add<HatStacker> ("HatStacker");
		// Tagged "Head", so a hat that touches an earlier stacked hat counts as a landing, the
		// same as touching the head.
		Rigidbody2D stacked = Body ("StackedHat", null, 0, 0, 0.8f, 0.4f, "Head");
		Add<SpriteRenderer> ("Sprite", stacked.transform);
		stacker.hatPrefab = Engine.Prefab (stacked.gameObject);
		Make ("Face").AddComponent<FaceAnimator> ();
		GemSpawner gems = Add<GemSpawner> ("GemSpawner");
		gems.gem = Make ("Gem", gems.transform, 2.9f, 3);
		WindController wind = Add<WindController> ("Wind");
		wind.left = Add<UIProgressBar> ("Left", wind.transform);
		wind.right = Add<UIProgressBar> ("Right", wind.transform);

		// The guide points at -15.2 degrees, the tutorial's right answer.
		Tutorial tutorial = Add<Tutorial> ("Tutorial");
		Transform guides = Make ("Guides", tutorial.transform).transform;
		GameObject arrowGuide = Make ("ArrowGuide", guides);
		arrowGuide.transform.localRotation = Quaternion.Euler (0, 0, -15.2f);
		tutorial.arrowAnim = Add<Animator> ("ArrowGlow", arrowGuide.transform);
		tutorial.legAnim = Add<Animator> ("LegGlow", Make ("LegGuide", guides).transform);
		tutorial.ManoTutoAnim = Add<Animator> ("Hand", tutorial.transform);
		tutorial.ManoTutoAnim.gameObject.SetActive (false);
		tutorial.HatTutoAnim = Add<Animator> ("TutoHat", tutorial.transform);
		tutorial.HatSprite = Add<SpriteRenderer> ("TutoHatSprite", tutorial.HatTutoAnim.transform);
		tutorial.particles = Add<ParticleSystem> ("TutoParticles", tutorial.transform);
		tutorial.particles.gameObject.AddComponent<Animator> ();

		GameObject floor = Make ("Floor", null, 0, -2.5f);
		floor.AddComponent<BoxCollider2D> ().size = new Vector2 (100, 2);
		floor.AddComponent<RagdollHitSoundMaker> ();

		// The first frame runs every Start and then the Updates, where the flow finds no
		// character, selects character 0 and resets the game; the second frame starts scripts on
		// whatever that reset added.
		Engine.Frame (FrameTime);
		Engine.Frame (FrameTime);
	}

	public static void Wait (float seconds)
	{
		// Rounds to whole frames: 1 s gives 60 frames, 0.01 s (0.6 frames) gives 1, and 0.005 s
		// (0.3 frames) gives none.
		for (int i = (int)Math.Round (seconds / FrameTime); i > 0; i--) {
			Engine.Frame (FrameTime);
		}
	}

	/// <summary>One typed command; an unknown one changes nothing and gives the usage.</summary>
	public static string Command (string line)
	{
		// Empty entries are dropped, so repeated spaces are allowed; a blank line gives no words
		// and so the usage.
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds = 0;
		int n = 0;
		// Every word is checked before anything runs; the length tests come first, so no missing
		// word is indexed, and wait's number is read with a dot as its decimal mark.
		bool known = w.Length == 1 && w [0] is "tap" or "play" or "revive" or "restart"
			|| w.Length == 2 && (w [0] == "wait" && float.TryParse (w [1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0
			|| w [0] == "char" && int.TryParse (w [1], out n) && n >= 0 && n < VeltenixFlow.instance.configuration.characters.Length
			|| w [0] == "sound" && w [1] is "on" or "off");
		if (!known) {
			return Usage;
		}
		// A button acts in a frame, as the menu's do; the frame ends with what it destroyed gone.
		switch (w [0]) {
		// Nothing is called here; the frame below runs with the tap flag set, which
		// InputController reads as a mouse press in its Update.
		case "tap": break;
		// wait runs its own frames and returns without the extra frame, so wait 0 runs none.
		case "wait": Wait (seconds); return Status ();
		case "play": VeltenixFlow.instance.play (); break;
		case "revive": VeltenixFlow.instance.revive (); break;
		case "restart": VeltenixFlow.instance.restart (); break;
		case "char": VeltenixFlow.instance.selectCharacter (n); break;
		default: VeltenixFlow.instance.switchSound (w [1] == "on"); break;
		}
		Engine.Frame (FrameTime, w [0] == "tap");
		return Status ();
	}

	public static string Status ()
	{
		// eulerAngles.z lies in 0 to 360, so angles above 180 are folded back: 344.8 prints as
		// -15.2.
		float angle = ArrowController.instance.transform.rotation.eulerAngles.z;
		// Skip(1) drops the first SpriteRenderer found, which GetComponentsInChildren takes from
		// the head object itself when it has one, leaving the stacked hats' sprite names in order.
		string hats = string.Join (",", HatStacker.instance.head.GetComponentsInChildren<SpriteRenderer> ().Skip (1).Select (r => r.sprite.name));
		return FormattableString.Invariant ($"angle {(angle > 180 ? angle - 360 : angle):0.0} power {PowerController.instance.GetForce ():0.0} wind {Physics2D.gravity.x:0.00} ")
			+ $"score {VeltenixFlow.instance.getScore ()} high {SaveGameSystem.instance.getHighScore ()} coins {SaveGameSystem.instance.getCoins ()} "
			+ $"hats [{hats}] face {FaceAnimator.instance.face.sprite.name} gem {(GemSpawner.instance.gem.activeSelf ? "on" : "off")} "
			+ $"tutorial {(Tutorial.instance.inTuto ? "on" : "off")} playing {(HatGameManager.instance.isPlaying ? "yes" : "no")} "
			+ $"reported [{string.Join (",", Social.reported)}]";
	}
}
