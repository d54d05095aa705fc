/*
 * Touch input source that follows only the first touch, recording its position every frame and
 * raising onDown on its Began phase and onUp on its Ended phase.
 */
using UnityEngine;

namespace TypoStory
{
	public class ScreenTouchArea : AScreenInteractiveArea 
	{
		/// <summary>
		/// Keeps the first touch's last position after release, so code reading it on onUp sees
		/// where the touch lifted.
		/// </summary>
		private Vector2 touchLocation = Vector2.zero;
		
		//------------------------------------------------------------------------
		public override Vector2 TouchClickLocation
		{
			get { return touchLocation; }
		}
		
		//------------------------------------------------------------------------
		void Update()
		{
			if(Input.touchCount > 0)
			{
				touchLocation = Input.GetTouch(0).position;
				
				if(Input.GetTouch(0).phase == TouchPhase.Began && onDown != null)
				{
					onDown();
				}
				if(Input.GetTouch(0).phase == TouchPhase.Ended && onUp != null)
				{
					onUp();
				}
			}
		}
	}
}
