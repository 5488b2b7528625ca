using UnityEngine;

/// <summary>
/// Achievements and the leaderboard, through Social once the local user has signed in.
/// </summary>
public class GameServices : MonoBehaviour
{
	public static GameServices instance;

	// HatGameManager.AddScore reports the 5, 10, 15, 20 and 30 point achievements as 0 to 4.
	private string[] achievements = {
		GPGValues.achievement_5_pts,
		GPGValues.achievement_10_pts,
		GPGValues.achievement_15_pts,
		GPGValues.achievement_20_pts,
		GPGValues.achievement_30_pts
	};

	private bool authenticated;

	// Use this for initialization
	void Start ()
	{
		instance = this;
		Social.localUser.Authenticate (success => authenticated = success);
	}

	public void ReportProgress (int achievement, float progress)
	{
		if (authenticated) {
			Social.ReportProgress (achievements [achievement], progress, success => { });
		}
	}

	public void ReportScore (int score)
	{
		if (authenticated) {
			Social.ReportScore (score, GPGValues.leaderboard_hard_hat_challenge_ranking, success => { });
		}
	}
}
