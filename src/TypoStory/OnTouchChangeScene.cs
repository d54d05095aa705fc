/*
 * A press counts as a tap when the release comes less than timeDetectionClick seconds after it and
 * less than maxDiffClickScreen pixels from where it started, both positions read from the puzzle
 * manager's screen input.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TypoStory
{
	/// <summary>
	/// Loads levelToLoad when a press and release form a tap, as OnTouchSendTriggerToAnimation
	/// counts it.
	/// </summary>
	public class OnTouchChangeScene : AObjectThanCanReceiveClickNotification 
	{
		public string levelToLoad;

		private float timer;
		private bool hasClickedDown = false;
		public float timeDetectionClick = 0.4f;
		public float maxDiffClickScreen = 10;

		Vector2 posClickDown = Vector2.zero;
		//------------------------------------------
		public override void beginClick(Vector3 pointClicked)
		{
			posClickDown = PuzzleManager.Instance.screenEvent.TouchClickLocation;
			hasClickedDown = true;
		}

		//------------------------------------------
		public override void endClick()
		{
			// e.g. a press at (100,100) and a release 0.3 s later at (105,104): distance ≈ 6.4 <
			// 10 and 0.3 < 0.4, so the scene loads.
			if (timer < timeDetectionClick &&
				Vector2.Distance (posClickDown, PuzzleManager.Instance.screenEvent.TouchClickLocation) < maxDiffClickScreen)
			{
				SceneManager.LoadScene(levelToLoad);
			}
			// State resets whether or not the press was a tap.
			hasClickedDown = false;
			timer = 0;
		}

		//------------------------------------------
		void Update()
		{
			// The timer runs only between press and release, in frame time.
			if (hasClickedDown)
			{
				timer += Time.deltaTime;
			}
		}
	}
}
