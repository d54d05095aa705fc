using UnityEngine;

namespace TypoStory
{
	/// <summary>
	/// Records the press position for a tap test but takes no action on release.
	/// </summary>
	public class OnTouchChangeScene : AObjectThanCanReceiveClickNotification 
	{
		public string levelToLoad;

		/// <summary>
		/// timer is never advanced here, so it stays 0 and the time condition is always true.
		/// </summary>
		private float timer;
		public float timeDetectionClick = 0.4f;
		public float maxDiffClickScreen = 10;

		Vector2 posClickDown = Vector2.zero;
		//------------------------------------------
		public override void beginClick(Vector3 pointClicked)
		{
			// Position comes from the puzzle manager's screen event source, in screen pixels, not
			// from pointClicked.
			posClickDown = PuzzleManager.Instance.screenEvent.TouchClickLocation;
		}

		//------------------------------------------
		public override void endClick()
		{
			if (timer < timeDetectionClick &&
				Vector2.Distance (posClickDown, PuzzleManager.Instance.screenEvent.TouchClickLocation) < maxDiffClickScreen)
			{
			}
			timer = 0;
		}
	}
}
