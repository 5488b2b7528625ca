/*
 * Checks the game's flow through the host's text commands: which character and background a new
 * game shows, how play turns up the music and sets the arrow swinging, and how a finished game
 * saves and posts its score. Each test begins with Play.NewGame, which rebuilds the scene with the
 * tutorial marked as seen and the wind at zero, so every test starts from the same state. Reports
 * collect in Social.reported in order, so indices 0 and 1 are the first and second game's scores.
 */
using System;
using UnityEngine;
using Xunit;

public class FlowTests
{
	[Fact]
	public void AGameStartsWithTheFirstCharacterAndPlayStartsIt ()
	{
		Play.NewGame ();
		Assert.Equal ("Bob", HatStacker.instance.head.parent.parent.parent.name);
		// Either of the first character's two backgrounds may show, so only the index range is
		// checked; "char 1" moves it to index 2 below.
		Assert.InRange (Array.FindIndex (BackgroundSelector.instance.backs, b => b.background.activeSelf), 0, 1);
		Assert.Equal (0.5f, Play.Music);
		// Before play the arrow rests at 0 degrees; after play it swings, so the angle leaves 0.
		Assert.Equal (0, Play.Angle ());

		Host.Command ("play");
		Host.Wait (0.5f);
		Assert.True (HatGameManager.instance.isPlaying);
		Assert.Equal (1, Play.Music);
		Assert.NotEqual (0, Play.Angle ());
	}

	[Fact]
	public void AFinishedGameSavesABeatenHighScoreAndPostsTheScore ()
	{
		Play.NewGame ();
		Host.Command ("play");
		Play.Shoot ();
		// The default aim lands and scores 1, then force 5 falls short and ends the game, which
		// saves 1 and posts it as the first report.
		Play.Shoot (force: 5);
		Assert.Equal (1, SaveGameSystem.instance.getHighScore ());
		Assert.Equal ("LEADERBOARD_RANKING_ID 1", Social.reported [0]);

		Host.Command ("restart");
		Host.Command ("play");
		// The second game ends at 0, which does not beat 1, so the high score stays 1 while the 0
		// is still posted.
		Play.Shoot (force: 5);
		Assert.Equal (1, SaveGameSystem.instance.getHighScore ());
		Assert.Equal ("LEADERBOARD_RANKING_ID 0", Social.reported [1]);
	}

	[Fact]
	public void FiveReportsItsAchievementAndBeatingTheHighScoreFiresOnce ()
	{
		Play.NewGame ();
		SaveGameSystem.instance.setHighScore (3);
		Host.Command ("restart");
		Host.Command ("play");
		// With the high score at 3, the fourth point beats it and the fifth does not fire again:
		// one firework sound and 3 particles. No score is posted because the game has not ended,
		// so the only report is the achievement at 100.
		for (int i = 0; i < 5; i++) {
			HatGameManager.instance.AddScore ();
		}
		Host.Wait (1);
		Assert.Equal (new[] { "ACHIEVEMENT_5_PTS_ID 100" }, Social.reported);
		Assert.Equal (3, Play.Emitted ("Firework"));
		Assert.Equal (1, Play.Played ("Firework"));
	}

	[Fact]
	public void AnotherCharacterSwapsThePrefabAndTheBackgroundRange ()
	{
		Play.NewGame ();
		Host.Command ("char 1");
		Assert.Equal ("Ann", HatStacker.instance.head.parent.parent.parent.name);
		Assert.True (BackgroundSelector.instance.backs [2].background.activeSelf);
		Assert.Equal ("AnnHead", FaceAnimator.instance.face.sprite.name);
	}

	[Fact]
	public void SoundOffMutesAndUnknownWordsChangeNothing ()
	{
		Play.NewGame ();
		// An unknown character index is rejected with the usage text.
		Assert.Equal (Host.Usage, Host.Command ("char 7"));
		Host.Command ("sound off");
		Assert.Equal (0, AudioListener.volume);
		Host.Command ("sound on");
		Assert.Equal (1, AudioListener.volume);
	}
}
