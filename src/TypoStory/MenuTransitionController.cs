/*
 * Plays menu transitions through an ActivationSelector on the same object: index 0 is idle, and
 * each ETransitionType selects index value plus one. LaunchTransition stores two callbacks and
 * switches the selector. Animation events then call NotifyFirstPartEnd and NotifyLastPartEnd, and
 * the last one returns the selector to idle, runs the completion callback and clears InProgress.
 * During play, a second instance destroys its own GameObject.
 */
using UnityEngine;
using System;
using selsavio;

namespace TypoStory
{
	[AddComponentMenu("TypoStory/MenuTransitionController")]
	public class MenuTransitionController : MonoBehaviour
	{
		private ActivationSelector selector;
		private static MenuTransitionController instance;

		public static MenuTransitionController Instance
		{
            get
            {
                return instance;
            }
		}

		public enum ETransitionType
		{
			FadeOutThenIn,
			FadeIn
		};

		private Action onTransitionFirstPartEnd;
		private Action onTransitionComplete;
		private bool inProgress;
		public bool InProgress {get {return inProgress;}}


		public void NotifyFirstPartEnd()
		{
			if(onTransitionFirstPartEnd != null)
				onTransitionFirstPartEnd();
		}

		public void NotifyLastPartEnd()
		{
			selector.SelectedIndex = 0;

			if(onTransitionComplete != null)
				onTransitionComplete();

			// Cleared after the callback, so a LaunchTransition call made inside
			// onTransitionComplete without forceTransition is ignored.
			inProgress = false;
		}

		/// <summary>
		/// A call made while a transition runs is dropped unless forceTransition is set. When it is
		/// set, the stored callbacks are replaced and the selector goes back to 0 first. Example:
		/// FadeIn, whose value is 1, selects index 2.
		/// </summary>
		public void LaunchTransition(Action onTransitionFirstPartEnd, Action onTransitionComplete = null, ETransitionType transitionType = ETransitionType.FadeOutThenIn, bool forceTransition = false)
		{
			if(inProgress && forceTransition == false)
				return;

			inProgress = true;

			this.onTransitionFirstPartEnd = onTransitionFirstPartEnd;
			this.onTransitionComplete = onTransitionComplete;

			// On desactive le selecteur courant si on souhaite forcer la transition
			if(forceTransition)
				selector.SelectedIndex = 0;

			// On active la transition
			selector.SelectedIndex = (int)transitionType + 1;
		}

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

			selector = GetComponent<ActivationSelector>();
			selector.SelectedIndex = 0;
		}

        private void OnDestroy()
        {
            // Remove Singleton
            if (instance == this)
            {
                instance = null;
            }
        }
	}
}
