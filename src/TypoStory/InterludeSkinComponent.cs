/*
 * Base for components that restyle themselves from the current interlude skin. They refresh when
 * enabled and whenever InterludeSkinManager raises onSkinChange. Subclasses apply the skin in
 * OnSkinChange, which is skipped when there is no manager or no skin for the current state.
 */
using selsavio;
using UnityEngine;

namespace TypoStory
{
    //------------------------------------------------------------------------
    [ExecuteInEditMode]
    [AddComponentMenu("TypoStory/InterludeSkinComponent")]
    public abstract class InterludeSkinComponent : MonoBehaviour
    {
        private bool dirty = false;

        //------------------------------------------------------------------------
        public void UpdateSkin()
        {
            // Returns quietly, so components also run in edit mode or in scenes without a manager.
            if(InterludeSkinManager.Instance == null)
            {
                return;
            }
            InterludeSkin skin = InterludeSkinManager.Instance.CurrentSkin;
            if(skin == null)
            {
                return;
            }
            // A null skin, e.g. in the None state, leaves the component's current look untouched.
            OnSkinChange(skin);
        }

        //------------------------------------------------------------------------
        protected virtual void OnSkinChange(InterludeSkin skin)
        {
        }

        //------------------------------------------------------------------------
        void Awake()
        {
            // Subscribed from Awake to OnDestroy, so disabled components also follow skin changes.
            InterludeSkinManager.onSkinChange += _OnSkinChange;
        }

        //------------------------------------------------------------------------
        void OnEnable()
        {
            UpdateSkin();
        }

        //------------------------------------------------------------------------
        void OnDestroy()
        {
            InterludeSkinManager.onSkinChange -= _OnSkinChange;
        }

        //------------------------------------------------------------------------
        void _OnSkinChange()
        {
            UpdateSkin();
        }
    }
}
