// Replacement of the level-select library (namespace MadLevelManager): only the members the game calls.
// A level's flags are kept per level name through PlayerPrefs, so they read back after a restart.
using UnityEngine;

namespace MadLevelManager
{
	/// <summary>A level's icon on the level screen; its object's name is the level's name.</summary>
	public class MadLevelIcon : MonoBehaviour
	{
		public int levelIndex;
	}

	public static class MadLevel
	{
		public static string currentLevelName;
	}

	public static class MadLevelProfile
	{
		public static void SetCompleted(string levelName, bool completed)
		{
			SetLevelBoolean(levelName, "completed", completed);
		}

		public static bool GetLevelBoolean(string levelName, string property)
		{
			return PlayerPrefs.GetInt(levelName + "/" + property) != 0;
		}

		public static void SetLevelBoolean(string levelName, string property, bool value)
		{
			PlayerPrefs.SetInt(levelName + "/" + property, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}
}
