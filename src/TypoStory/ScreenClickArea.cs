/*
 * Mouse input source that raises onDown and onUp on left-button press and release and reports the
 * mouse position as the pointer location.
 */
using UnityEngine;

namespace TypoStory
{
	public class ScreenClickArea : AScreenInteractiveArea
	{
		
		//------------------------------------------------------------------------
		public override Vector2 TouchClickLocation { get { 	return Input.mousePosition;	} }

		//------------------------------------------------------------------------
		public void Update()
		{
			if(Input.GetMouseButtonDown(0) && onDown != null)
			{
				onDown();
			}

			if(Input.GetMouseButtonUp(0) && onUp != null)
			{
				onUp();
			}
		}
	}
}
