using TypoStory;
using UnityEngine;

namespace TypoStory
{
	/// <summary>
	/// Restaure l'état "isKinematic" du corps physique 2D de l'objet à chaque redémarrage de la scene
	/// </summary>
	[AddComponentMenu("TypoStory/SceneBehaviour_ResetPhysic2D_IsKinematic")]
	public class SceneBehaviour_ResetPhysic2D_IsKinematic : SceneBehaviour 
	{
		bool isKinematic;
		Rigidbody2D body;
		
		protected override void OnAwake ()
		{
			body = GetComponent<Rigidbody2D>();
		}
		
		/// <summary>
		/// The first scene start snapshots isKinematic, and each restart puts it back. OnAwake must
		/// have found a Rigidbody2D.
		/// </summary>
		protected override void OnStartScene()
		{
			// On se souvient de l'état isKinematic au premier lancement
			if(FirstSceneStart)
			{
				isKinematic = body.isKinematic;
			}
			// On restaure l'état isKinematic du premier lancement
			else
			{
				body.isKinematic = isKinematic;
			}
		}

	}
}
