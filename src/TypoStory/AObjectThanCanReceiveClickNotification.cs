/*
 * Base component for scene objects that receive a press with its world hit point and the matching
 * release; both hooks do nothing unless overridden.
 */
using UnityEngine;

namespace TypoStory
{
	public abstract class AObjectThanCanReceiveClickNotification : MonoBehaviour
	{
		public bool BlockRayOnceClicked = true;


		//------------------------------------------
		public virtual void beginClick(Vector3 pointClicked)
		{

		}

		//------------------------------------------
		public virtual void endClick()
		{

		}
	}
}
