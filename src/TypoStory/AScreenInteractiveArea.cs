/*
 * Base for input sources that raise press and release callbacks and report the current pointer
 * screen position, which is zero unless overridden.
 */
using UnityEngine;

namespace TypoStory
{
	public abstract class AScreenInteractiveArea : MonoBehaviour
	{
		public System.Action onDown;
		public System.Action onUp;
		public System.Action onClick;

		public virtual Vector2 TouchClickLocation
		{
			get { return Vector2.zero; }
		}
	}
}
