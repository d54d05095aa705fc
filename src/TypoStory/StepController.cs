/*
 * Singleton that advances the chapter's scripted steps. NextStep adds one to the index of the
 * ActivationSelector on the same object, which leaves only the next child active.
 */
using UnityEngine;
using selsavio;

namespace TypoStory
{
	/// <summary>
	/// Étapes scénaristiques du chapitre (dialogue, etc.) : un enfant par étape
	/// </summary>
	[AddComponentMenu("TypoStory/StepController")]
	public class StepController : MonoBehaviour
	{
		private ActivationSelector selector;
		private static StepController instance;

		//------------------------------------------------------------------------
		public static StepController Instance
		{
			get { return instance; }
		}

		//------------------------------------------------------------------------
		public void NextStep()
		{
			// Past the last child, no child stays active, since ActivationSelector only activates
			// an exact index match.
			selector.SelectedIndex++;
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
			// Only the surviving instance caches the selector, so the ActivationSelector must
			// already be on this object when Awake runs.
			selector = GetComponent<ActivationSelector>();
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
