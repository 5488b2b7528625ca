using UnityEngine;
using System;

/// <summary>
/// Starts the game, keeps its score and answers the menu's buttons: play, revive, restart, character
/// and sound.
/// </summary>
public class VeltenixFlow : MonoBehaviour
{
	public static VeltenixFlow instance;

	public VeltenixFlowImplementation game;
	public Configuration configuration;

	private Character character;
	private int score;
	private bool resetReady;
	private bool finished;

	// Use this for initialization
	void Start ()
	{
		instance = this;

		game.eventResetReady += resetReadyHandler;
		game.eventFinish += finish;
		game.eventTakeScreenshot += takeScreenshot;
		game.eventAddScore += addScore;
		game.eventAddCoins += addCoins;
	}

	// Update is called once per frame
	void Update ()
	{
		// The first frame comes after every Start, so the game's objects are ready for the reset.
		if (character == null) {
			selectCharacter (0);
		}
	}

	public int getScore ()
	{
		return score;
	}

	public void play ()
	{
		if (!resetReady) {
			return;
		}
		resetReady = false;
		game.play ();
	}

	public void revive ()
	{
		if (!finished) {
			return;
		}
		finished = false;
		game.revive ();
	}

	public void restart ()
	{
		score = 0;
		finished = false;
		resetReady = false;
		game.reset (character);
	}

	public void selectCharacter (int index)
	{
		character = configuration.characters [index];
		restart ();
	}

	public void switchSound (bool state)
	{
		AudioListener.volume = state ? 1 : 0;
		game.switchSound (state);
	}

	void resetReadyHandler ()
	{
		resetReady = true;
	}

	void addScore (int points)
	{
		score += points;
	}

	void addCoins (int coins)
	{
		SaveGameSystem.instance.addCoins (coins);
	}

	void takeScreenshot ()
	{
		ScreenCapture.CaptureScreenshot (Application.persistentDataPath + "/screenshot.png");
	}

	void finish ()
	{
		if (score > SaveGameSystem.instance.getHighScore ()) {
			SaveGameSystem.instance.setHighScore (score);
		}
		GameServices.instance.ReportScore (score);
		finished = true;
	}

	[Serializable]
	public class Configuration
	{
		public Character[] characters;
	}
}
