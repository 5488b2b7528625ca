// Stand-ins for Unity's services (UnityEngine, UnityEngine.SceneManagement): saved settings in memory, the
// screenshot (a renderer's stand-in: a blank placeholder file) and Social, the achievement and leaderboard
// service, whose local user signs in at once and whose reports are recorded where the host can read them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key, int defaultValue) => ints.TryGetValue (key, out int v) ? v : defaultValue;
		public static void SetInt (string key, int value) => ints [key] = value;
	}

	public static class Application
	{
		public static string persistentDataPath => Path.GetTempPath ();
	}

	public static class ScreenCapture
	{
		public static void CaptureScreenshot (string filename) => File.WriteAllBytes (filename, new byte[0]);
	}

	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser ();
		/// <summary>What was reported, as "id value", oldest first.</summary>
		public static readonly List<string> reported = new List<string> ();

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			reported.Add (achievementID + " " + progress);
			callback (true);
		}

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			reported.Add (board + " " + score);
			callback (true);
		}

		public class LocalUser
		{
			public bool authenticated;

			public void Authenticate (Action<bool> callback)
			{
				authenticated = true;
				callback (true);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The host builds its scene in code, so there is no scene to load.</summary>
		public static void LoadScene (string sceneName) { }
	}
}
