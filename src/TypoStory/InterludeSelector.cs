/*
 * Keeps an ActivationSelector's selected index equal to the current interlude state's integer
 * value. It updates on enable, whenever the state manager raises its change event, and on
 * ForceUpdateActivation, which also resets the selector.
 */
using selsavio;
using UnityEngine;

namespace TypoStory
{
    [AddComponentMenu("TypoStory/InterludeSelector")]
    [ExecuteInEditMode]
    public class InterludeSelector : MonoBehaviour
    {
        public ActivationSelector stateSelector;

        //------------------------------------------------------------------------
        public void ForceUpdateActivation()
        {
            UpdateActivation();
            stateSelector.ForceReset();
        }
        
        //------------------------------------------------------------------------
        void Awake()
        {
            // Subscribed from Awake to OnDestroy rather than to enable and disable, so a disabled
            // object still follows state changes.
            InterludeStateManager.onInterludeStateChange += OnInterludeStateChange;
        }

        //------------------------------------------------------------------------
        void OnDestroy()
        {
            InterludeStateManager.onInterludeStateChange -= OnInterludeStateChange;

        }

        //------------------------------------------------------------------------
        void OnEnable()
        {
            UpdateActivation();
        }

        //------------------------------------------------------------------------
        void UpdateActivation()
        {
            // Without a manager the selector is left as it is rather than set to None.
            if(InterludeStateManager.Instance == null)
            {
                return;
            }

            stateSelector.SelectedIndex = (int) InterludeStateManager.State;
        }
        
        //------------------------------------------------------------------------
        void OnInterludeStateChange()
        {
            UpdateActivation();
        }
    }
}
