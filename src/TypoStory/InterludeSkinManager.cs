/*
 * Singleton that picks the interlude skin for the current interlude state and tells skin
 * components when to refresh. CurrentSkin first looks for a skin asset on the current chapter and
 * falls back to the manager's default asset for that state, returning null for None.
 * NotifyOnSkinChange only sets a flag, so several requests in one frame produce a single
 * onSkinChange broadcast in LateUpdate. It also runs in edit mode, where a duplicate instance is
 * not destroyed.
 */
using System;
using UnityEngine;

namespace TypoStory
{

    //------------------------------------------------------------------------
    [ExecuteInEditMode]
    [AddComponentMenu("TypoStory/InterludeSkinManager")]
    public class InterludeSkinManager : MonoBehaviour
    {
        /// <summary>
        /// Static, so components can subscribe whether or not a manager exists yet; raised at most
        /// once per frame from LateUpdate.
        /// </summary>
        public static Action onSkinChange;
        //------------------------------------------------------------------------
        #region Fields

        [Tooltip("default interlude Launch")]
        public InterludeSkinAsset defaultLaunchStory;
        [Tooltip("default interlude opening")]
        public InterludeSkinAsset defaultOpening;
        [Tooltip("default interlude interlude")]
        public InterludeSkinAsset defaultInterlude;

        /// <summary>
        /// Pending-refresh flag set by NotifyOnSkinChange and cleared when the event is raised.
        /// </summary>
        private bool dirty = false;
        private static InterludeSkinManager instance;
        #endregion

        //------------------------------------------------------------------------
        #region Properties
        //------------------------------------------------------------------------
        public static InterludeSkinManager Instance
        {
            get { return instance; }
        }

        //------------------------------------------------------------------------
        public InterludeSkin CurrentSkin
        {
            get
            {
                // e.g. in the Opening state with a chapter that has only interludeSkinAsset set,
                // that asset is used; with neither chapter asset set, defaultOpening is used.
                InterludeSkinAsset skinAsset = GetSkinAsset(InterludeStateManager.State);
                if(skinAsset == null)
                {
                    return null;
                }
                return skinAsset.Skin;
            }
        }

        #endregion

        //------------------------------------------------------------------------
        #region Methods
        //------------------------------------------------------------------------
        public void NotifyOnSkinChange()
        {
            // Deferred: the event is raised in the next LateUpdate, not here.
            dirty = true;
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

        //------------------------------------------------------------------------
        InterludeSkinAsset GetSkinAsset(EInterludeState interludeState)
        {
            // Chapter assets take priority over defaults; a null chapter asset means the default
            // is used.
            InterludeSkinAsset overridedAsset = GetOverridedSkinAsset(interludeState);
            if(overridedAsset != null)
            {
                return overridedAsset;
            }

            return GetDefaultSkinAsset(interludeState);
        }


        //------------------------------------------------------------------------
        InterludeSkinAsset GetDefaultSkinAsset(EInterludeState interludeState)
        {
            // None and any unlisted state have no default skin.
            switch (interludeState)
            {
                case EInterludeState.None:
                default:
                    return null;
                case EInterludeState.LaunchStory:
                    return defaultLaunchStory;
                case EInterludeState.Opening:
                    return defaultOpening;
                case EInterludeState.Interlude:
                    return defaultInterlude;
            }

        }

        //------------------------------------------------------------------------
        InterludeSkinAsset GetOverridedSkinAsset(EInterludeState interludeState)
        {
            // With no scene controller or no story, only the defaults apply.
            if(SceneController.Instance == null || SceneController.Instance.CurrentStory == null)
            {
                return null;
            }  

            switch (interludeState)
            {
                case EInterludeState.None:
                default:
                    return null;
                case EInterludeState.Opening:
                    // Opening prefers the chapter's dedicated opening skin, otherwise its
                    // interlude skin, which may also be null and fall through to defaultOpening.
                    if(SceneController.Instance.CurrentChapter.openingSkinAsset != null)
                    {
                        return SceneController.Instance.CurrentChapter.openingSkinAsset;
                    }

                    return SceneController.Instance.CurrentChapter.interludeSkinAsset;
                case EInterludeState.LaunchStory:
                // Launch and interlude both use the chapter's interlude skin.
                case EInterludeState.Interlude:
                    return SceneController.Instance.CurrentChapter.interludeSkinAsset;
            }
            
        }

        //------------------------------------------------------------------------
        void LateUpdate()
        {
            if(dirty == true)
            {
                // Cleared before raising, so a handler that requests another change schedules it
                // for the next frame instead of having it lost.
                dirty = false;

                if(onSkinChange != null)
                {
                    onSkinChange();
                }
            }
        }

        #endregion
    }

}
