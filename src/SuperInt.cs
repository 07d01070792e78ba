using UnityEngine;

/// <summary>
/// An int kept in PlayerPrefs under its key; until a value is saved it reads as the default.
/// </summary>
public class SuperInt
{
	string KEY;
	int DEFAULT;

	public SuperInt(int value, string key)
	{
		DEFAULT = value;
		KEY = key;
	}

	public int Get()
	{
		return PlayerPrefs.GetInt(KEY, DEFAULT);
	}

	public void SetAndSave(int value)
	{
		PlayerPrefs.SetInt(KEY, value);
		PlayerPrefs.Save();
	}
}
