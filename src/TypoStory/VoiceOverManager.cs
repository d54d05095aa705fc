/*
 * Singleton that plays voice-over clips by name through the AudioSource on its own object. Awake
 * caches that source, so the AudioSource must be added before this component wakes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TypoStory
{
	/// <summary>
	/// Joue les voix off, par nom de clip
	/// </summary>
	[AddComponentMenu("TypoStory/VoiceOverManager")]
	public class VoiceOverManager : MonoBehaviour
	{
		public List<AudioClip> voiceOvers = new List<AudioClip>();

		private AudioSource audioSource;
		private static VoiceOverManager instance;

		//------------------------------------------------------------------------
		public static VoiceOverManager Instance
		{
			get { return instance; }
		}

		//------------------------------------------------------------------------
		/// <summary>
		/// Plays the clip whose name is the key; an unknown key plays nothing.
		/// </summary>
		public void PlayVoiceOver(string key)
		{
			// The lookup is a linear, exact name match. For the key Sandra_Title it takes the
			// first clip with that name, and any later duplicates are never chosen.
			AudioClip clip = voiceOvers.Find(c => c.name == key);
			if(clip == null)
			{
				return;
			}
			// Assigning the clip replaces whatever was playing, and Play starts the new clip from
			// its beginning.
			audioSource.clip = clip;
			audioSource.Play();
		}

		//------------------------------------------------------------------------
		void Awake()
		{
			if (instance == null)
			{
				instance = this;
			}
			else if(Application.isPlaying == true)
			{
				Debug.LogWarning("A singleton can only be instantiated once!");
				Destroy(gameObject);
				return;
			}
			audioSource = GetComponent<AudioSource>();
		}

		//------------------------------------------------------------------------
		void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}
	}
}
