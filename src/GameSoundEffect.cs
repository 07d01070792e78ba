/*
 * Plays one-shot sound effects through this object's AudioSource. Clips are loaded lazily from the
 * Resources folder "audioclip/" by name and cached in LIST. PlayEffect_Inside plays only when the
 * given position is near the main camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSoundEffect : MonoBehaviour {
	public static GameSoundEffect I;
		public AudioSource audio;
		public Dictionary<string,AudioClip> LIST = new Dictionary<string,AudioClip>();

		void Awake()
				{
						I = this;
						audio = GetComponent<AudioSource> ();
				}
		void Start () {
		
		}
		
		void Update () {
		
		}

		/// <summary>
		/// The literal string "null" means no sound, so data can name an effect slot with no clip.
		/// </summary>
		public void PlayEffect(string effect)
		{
		if (effect != "null") {
			audio.PlayOneShot (get (effect));
				}
		}
		/// <summary>
		/// Distance uses only x and y against the camera's localPosition. A point more than 2 units
		/// away, for example 3 units off on x, plays nothing.
		/// </summary>
		public void PlayEffect_Inside(string effect,Vector3 pos)
		{
		if (Mathf.Sqrt ((Camera.mainCamera.transform.localPosition.x - pos.x) * (Camera.mainCamera.transform.localPosition.x - pos.x)
			+ (Camera.mainCamera.transform.localPosition.y - pos.y) * (Camera.mainCamera.transform.localPosition.y - pos.y))
		    > 2)
			return;

			if (effect != "null") {
					audio.PlayOneShot (get(effect));
				}
		}

		/// <summary>
		/// A missing resource is cached as null too, so Resources.Load is not retried for that
		/// name. The null check comes first because a null Dictionary key would throw.
		/// </summary>
		public AudioClip get(string effect)
		{
		if (effect == null)
			return null;
		if (LIST.ContainsKey (effect) == false) {
			
			AudioClip clip = Resources.Load("audioclip/" + effect) as AudioClip;
			LIST.Add(effect,clip);
			
		}
		return LIST[effect];

		}
}
