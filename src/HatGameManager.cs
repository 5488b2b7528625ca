/*
 * Coordinates a round. reset swaps in the chosen character, picks a background, resets the game
 * components and raises eventResetReady; play starts the round; PrepareNextShot re-arms the shot
 * components between throws; revive and GameOver toggle isPlaying and the music volume. Other
 * components read isPlaying and actualChar through the static instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HatGameManager : VeltenixFlowImplementation
{

    public static HatGameManager instance;

    [System.NonSerialized]
    public bool isPlaying;

    private GameObject actualPrefab;
    [System.NonSerialized]
    public HatChar actualChar;
	
	public ParticleSystem reviveHalo;
	public ParticleSystem reviveSparkle;
	
	private int highScore;

	// Use this for initialization
	void Start ()
	{
		instance = this;

		// With no VeltenixFlow instance, the VeltenixFlow scene is loaded instead and start-up
		// stops here.
		if (VeltenixFlow.instance == null) {
			SceneManager.LoadScene ("VeltenixFlow");
			return;
		}
	}

	public bool slowmo = true;
	
	public override void play ()
	{
		isPlaying = true;
		
		MusicController.instance.SetVolume (1);
		
		if (Tutorial.instance.inTuto) {
			Tutorial.instance.Play ();
			ArrowController.instance.SpeedMultiplier (0.6f);
		}
		
		RagdollController.instance.SavePositions ();
	}

    void ChangeCharacter(HatChar character)
    {
        // Choosing the same character again keeps the existing prefab instance.
        if (actualChar == character) {
            return;
		}
		if (actualPrefab) {
			Destroy (actualPrefab);
		}

        actualPrefab = Instantiate(character.prefab);

        // Expects the prefab hierarchy Ragdoll/Cuerpo/Cabeza; that head is where stacked hats
        // attach and whose sprite FaceAnimator swaps.
        HatStacker.instance.head = actualPrefab.transform.FindChild("Ragdoll").FindChild("Cuerpo").FindChild("Cabeza");
        FaceAnimator.instance.face = HatStacker.instance.head.GetComponent<SpriteRenderer>();
        
        actualChar = character;
    }
    
    public override void reset(Character character)
    {
        ChangeCharacter((HatChar)character);
		
		// Integer Random.Range excludes its upper bound, so minRandomSky 0 and maxRandomSky 3 give
		// 0, 1 or 2.
		BackgroundSelector.instance.SetBackground (Random.Range (actualChar.minRandomSky, actualChar.maxRandomSky));

		isPlaying = false;
		
		CameraZoomer.instance.Reset ();
		
		HatStacker.instance.Reset ();
		
		// Zeroes spawned and refills the hat pool before PrepareNextShot calls HatLauncher.Reset,
		// so the round's first hat is the character's own.
		HatLauncher.instance.ResetSpawned ();
		
		GemSpawner.instance.Reset ();
		
		if (Accessories.instance) {
			Accessories.instance.Reset ();
			RagdollController.instance.UnRagdoll (false);
		}
		
		MusicController.instance.SetVolume (0.5f);
		
		// PrepareNextShot also calls GemSpawner.AddShot, so the reset itself counts one shot
		// toward the gem.
		PrepareNextShot ();
		
		FaceAnimator.instance.Reset ();
		
		// Cached so AddScore can compare scores against it; AddScore clears it after the first
		// time it is beaten.
		highScore = SaveGameSystem.instance.getHighScore();
		
		ArrowController.instance.RemoveLastArrow ();
		
		eventResetReady.Invoke ();
    }
	
	public void PrepareNextShot ()
	{
		ArrowController.instance.Reset ();
		HatLauncher.instance.Reset ();
		HumanHitDetector.instance.Reset ();
		InputController.instance.Reset ();
		PowerController.instance.Reset ();
		WindController.instance.SetWind ();
		
		if (RagdollController.instance) {
			RagdollController.instance.anim.SetTrigger ("Reset");
		}
		
		GemSpawner.instance.AddShot ();
	}
	
	public override void revive ()
	{
		isPlaying = true;
		
		SoundManager.PlayByName ("Char_Revive");
		
		GemSpawner.instance.Reset ();
		CameraZoomer.instance.ToStart ();
		RagdollController.instance.Revive ();
		
		MusicController.instance.SetVolume (1);
		
		FaceAnimator.instance.Reset ();
		
		reviveHalo.Emit (1);
	}

    public override void switchSound(bool state)
    {
    }
	
	public void GameOver ()
	{
		MusicController.instance.SetVolume (0.5f);
		isPlaying = false;
		eventFinish.Invoke ();
	}
	
	public void AddScore ()
	{
		eventAddScore.Invoke(1);
		
		int score = VeltenixFlow.instance.getScore();
		// Reports progress at scores 5, 10, 15, 20 and 30, under ids 0 to 4.
		switch (score) {
		case 5:
			GameServices.instance.ReportProgress (0, 100);
			break;
		case 10:
			GameServices.instance.ReportProgress (1, 100);
			break;
		case 15:
			GameServices.instance.ReportProgress (2, 100);
			break;
		case 20:
			GameServices.instance.ReportProgress (3, 100);
			break;
		case 30:
			GameServices.instance.ReportProgress (4, 100);
			break;

		}
		
		// A zero highScore skips the fireworks, as does a score not above it; with highScore 12, a
		// score of 13 fires them and zeroes highScore so they don't repeat.
		if (highScore == 0 || score <= highScore) {
			return;
		}
		highScore = 0;
		
		SoundManager.PlayByName ("Firework");
		Firework ();
		// Three fireworks in total, 0.4 seconds apart, run through Invoke by method name.
		Invoke ("Firework", 0.4f);
		Invoke ("Firework", 0.8f);
	}
	
	void Firework ()
	{
		ParticleManager.EmitParticleAt ("Firework", new Vector3 (-0.46f, -3.7f, 0), 1);
	}
}
