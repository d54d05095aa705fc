using UnityEngine;

namespace TypoStory
{
	/// <summary>
	/// Fait bouger l'element de "étrange manière" à son enable.
	/// </summary>
	[AddComponentMenu("TypoStory/OnEnable_MoveFrom")]
	public class OnEnable_MoveFrom : MonoBehaviour 
	{
		public Transform target;
		public Transition_Interpolate_Transform.Properties movement;

		/// <summary>
		/// A l'awake, on sauvegarde la position déjà configuré dans l'editeur
		/// </summary>
		private Vector3 positionTarget;
		private Quaternion rotationTarget;
		private Vector3 scaleTarget;
		
		/// <summary>
		/// The pose set in the editor is captured once, as the destination of every later movement.
		/// </summary>
		void Awake()
		{
			positionTarget = transform.localPosition;
			rotationTarget = transform.localRotation;
			scaleTarget = transform.localScale;
		}
		
		void OnEnable()
		{
			LaunchMovement();
		}
		
		bool movementLaunchInProgress;
		/// <summary>
		/// Snaps the object onto the target's pose, then animates it back to the captured pose
		/// under its own parent.
		/// </summary>
		void LaunchMovement()
		{
			if(movementLaunchInProgress)
				return;
					
			movementLaunchInProgress = true;
			
			// On sauvegarde les parents
			Transform parent = transform.parent;
			
			// On positionne
			transform.SetParent(target);
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
			transform.localScale = Vector3.one;
			// The pose is set while parented to target, then restored to the old parent, which
			// keeps the world pose and starts the move from the target.
			transform.SetParent(parent);
			
			// On retire le flag immédiatement : Comme la transition_mouvement n'utilise pas la timeline, et se fait en trame, le flag doit être retiré à l'instant t, vu qu'il y a pas de delays.
			movementLaunchInProgress = false;
			
			// Only the z rotation is passed, so any x or y rotation of the captured pose is not
			// restored.
			StartCoroutine(Transition_Interpolate_Transform.DoTransition(transform, positionTarget, rotationTarget.eulerAngles.z, scaleTarget, parent, movement));
		}
	}
}
