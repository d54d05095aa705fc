/*
 * Singleton that holds the current interlude state and the transition type given with the latest
 * SetState. The static State and TransitionType read through the instance and fall back to None
 * and Transition when none exists, so readers of these properties need no null check. SetState
 * raises onInterludeStateChange only when the state actually changes, but always records the
 * transition type. NotifyInterludeEnd is the exit path: it reports the chapter fade-in complete
 * and then returns to None.
 */
using System;
using UnityEngine;

namespace TypoStory
{
    //------------------------------------------------------------------------
    [AddComponentMenu("TypoStory/InterludeStateManager")]
    [ExecuteInEditMode]
    public class InterludeStateManager : MonoBehaviour
    {
        public static Action onInterludeStateChange;
        //------------------------------------------------------------------------
        #region Fields

        private EInterludeState state = EInterludeState.None;
        /// <summary>
        /// Overwritten by every SetState call, even one that repeats the current state.
        /// </summary>
        private EInterludeTransitionType transitionType = EInterludeTransitionType.Transition;

        private static InterludeStateManager instance;
        #endregion

        //------------------------------------------------------------------------
        #region Properties
        //------------------------------------------------------------------------
        public static InterludeStateManager Instance
        {
            get { return instance; }
        }
        //------------------------------------------------------------------------
        public static EInterludeState State
        {
            get
            {
                if(instance == null)
                {
                    return EInterludeState.None;
                }

                return instance.state;
            }
        }

        //------------------------------------------------------------------------
        public static EInterludeTransitionType TransitionType
        {
            get
            {
                if(instance == null)
                {
                    return EInterludeTransitionType.Transition;
                }

                return instance.transitionType;
            }
        }
        #endregion

        //------------------------------------------------------------------------
        #region Methods
        //------------------------------------------------------------------------
        public EInterludeState GetState()
        {
            // Instance counterpart of State, for callers that already hold the manager.
            return state;
        }

        //------------------------------------------------------------------------
        public void NotifyInterludeEnd()
        {
            // The fade-in is reported before switching to None, so anything it triggers
            // synchronously still sees the interlude state.
            ChapterStateManager.Instance.NotifyChapterFadeInComplete(true);
            SetState(EInterludeState.None);
        }

        //------------------------------------------------------------------------
        public void SetState(EInterludeState value, EInterludeTransitionType transitionType = EInterludeTransitionType.Transition)
        {
            // e.g. SetState(Opening, t) while already in Opening records t but raises no event.
            this.transitionType = transitionType;
            if(state != value)
            {
                state = value;

                
                if(onInterludeStateChange != null)
                {
                    onInterludeStateChange();
                }
            }

        }

        //------------------------------------------------------------------------
        void Awake()
        {
            // In edit mode a second instance is tolerated but does not replace the registered one;
            // in play mode it destroys its whole GameObject.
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
        }

        //------------------------------------------------------------------------
        void OnDestroy()
        {
            // Only the registered instance clears the static.
            if (instance == this)
            {
                instance = null;
            }
        }
        #endregion
    }
}
