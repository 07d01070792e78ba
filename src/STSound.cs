using UnityEngine;

/// <summary>
/// Lists of clips of which one, picked at random, plays through this object's AudioSource.
/// </summary>
public class STSound : MonoBehaviour {
	public static STSound Instance;
	public AudioClip[] LIST_SOLDEAD;
	public AudioClip[] LIST_RICOCHT;
	AudioSource audio;

	void Awake()
	{
		Instance = this;
		audio = GetComponent<AudioSource>();
	}

	/// <summary>
	/// An index below 0 picks at random; the other values are not used here.
	/// </summary>
	public void PlayList_Soldead__random(int index, float a, float b, float c, float d)
	{
		PlayList(LIST_SOLDEAD, index);
	}

	public void PlayList_Ricocht__random(int index, float a, float b, float c, float d)
	{
		PlayList(LIST_RICOCHT, index);
	}

	void PlayList(AudioClip[] list, int index)
	{
		audio.PlayOneShot(list[index < 0 ? Random.Range(0, list.Length) : index]);
	}
}
