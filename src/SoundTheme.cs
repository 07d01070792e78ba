using UnityEngine;

/// <summary>
/// The theme music, played through this object's AudioSource.
/// </summary>
public class SoundTheme : MonoBehaviour {
	public static SoundTheme I;

	void Awake()
	{
		I = this;
	}

	public static void SetPlay()
	{
		I.GetComponent<AudioSource>().Play();
	}

	public static void SetStop()
	{
		I.GetComponent<AudioSource>().Stop();
	}
}
