/*
 * Animation event hook that passes the end of a menu transition's last part on to
 * MenuTransitionController.
 */
using UnityEngine;

namespace TypoStory
{
    [ExecuteInEditMode]
    [AddComponentMenu("TypoStory/MenuTransitionAnimationEvent_LastPartEnd")]
	public class MenuTransitionAnimationEvent_LastPartEnd : MonoBehaviour 
	{
		public void LastPartEnd()
		{
			MenuTransitionController.Instance.NotifyLastPartEnd();
		}
    }
}
