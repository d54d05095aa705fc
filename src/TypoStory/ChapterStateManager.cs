using TypoStory;
using UnityEngine;
using System;

namespace TypoStory
{
	/// <summary>
	/// Pseudo-singleton qui notifie les évenements relatif aux chapitres
	/// </summary>
	[AddComponentMenu("TypoStory/ChapterStateManager")]
	[ExecuteInEditMode]
	public class ChapterStateManager : MonoBehaviour 
	{
		public static Action onChapterFadeInComplete;
        private static ChapterStateManager instance;
        public static ChapterStateManager Instance
        {
            get
            {
                return instance;
            }
        }

		/// <summary>
		/// Advances the story step only when a StepController exists. Listeners are notified
		/// whether or not it does.
		/// </summary>
		public void NotifyChapterFadeInComplete(bool nextStep = true)
		{
			// Si nextStep est à vrai, on passe à l'étape scénaristique suivante (dialogue, etc, etc)
			if(nextStep && StepController.Instance != null)
				StepController.Instance.NextStep();

			// On avertit ceux qui se sont inscrit à l'évenement onChapterFadeInComplete
			if(onChapterFadeInComplete != null)
				onChapterFadeInComplete();
		}


        /// <summary>
        /// The first instance wins. In edit mode a duplicate is kept but not registered.
        /// </summary>
        private void Awake()
        {
            // Singleton
            if (instance == null)
            {
                instance = this;
            }
            else if(Application.isPlaying)
            {
                Debug.LogWarning("A singleton can only be instantiated once!");
                Destroy(gameObject);
                return;
            }
		}

		/// <summary>
		/// Only the registered instance clears the static, so destroying a duplicate leaves the
		/// real one in place.
		/// </summary>
		private void OnDestroy()
		{
			// Remove Singleton
			if(instance == this)
				instance = null;
		}
	}
}
