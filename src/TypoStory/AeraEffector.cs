using UnityEngine;

namespace TypoStory
{
	/// <summary>
	/// Simule un effet de "courant d'air" en attirant les rigibody vers le sens de "right" de la box
	/// Cf : Exemple_SouffleEcole
	/// </summary>
	[AddComponentMenu("TypoStory/AeraEffector")]
	public class AeraEffector : MonoBehaviour 
	{
		public ForceMode forceMode;
		public float force = 0.1f;

		void OnTriggerStay(Collider collider) 
		{
			if(enabled && collider.attachedRigidbody != null)
			{
				// Colliders without an attached rigidbody get no force. The push follows the box's
				// right axis, scaled by force.
				collider.attachedRigidbody.AddForce(transform.right * force, forceMode);
			}
		}

		void Update () 
		{
		
		}
	}
}
