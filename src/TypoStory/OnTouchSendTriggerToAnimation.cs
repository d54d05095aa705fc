/*
 * Sets triggerToSend on every listed Animator when a press and release form a tap: the release
 * must come less than timeDetectionClick seconds after the press and less than maxDiffClickScreen
 * pixels from it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TypoStory
{
	public class OnTouchSendTriggerToAnimation : AObjectThanCanReceiveClickNotification
	{
		public string triggerToSend;
		public List<Animator> animatorsToSendTriggerOnClick = new List<Animator>();
		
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
			if (timer < timeDetectionClick &&
			    Vector2.Distance (posClickDown, PuzzleManager.Instance.screenEvent.TouchClickLocation) < maxDiffClickScreen)
			{
				foreach(var animSendClick in animatorsToSendTriggerOnClick)
				{
					animSendClick.SetTrigger(triggerToSend);
				}
			}
			// Reset in every case, so the next press starts from zero.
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
