using UnityEngine;

/// <summary>
/// The high score and the coins, kept in PlayerPrefs.
/// </summary>
public class SaveGameSystem : MonoBehaviour
{
	public static SaveGameSystem instance;

	// Use this for initialization
	void Start ()
	{
		instance = this;
	}

	public int getHighScore ()
	{
		return PlayerPrefs.GetInt ("HighScore", 0);
	}

	public void setHighScore (int score)
	{
		PlayerPrefs.SetInt ("HighScore", score);
	}

	public int getCoins ()
	{
		return PlayerPrefs.GetInt ("Coins", 0);
	}

	public void addCoins (int coins)
	{
		PlayerPrefs.SetInt ("Coins", getCoins () + coins);
	}
}
