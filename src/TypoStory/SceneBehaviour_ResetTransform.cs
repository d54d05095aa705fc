using UnityEngine;
using UnityEngine.SceneManagement;

namespace TypoStory
{
	/// <summary>
	/// Reset la position de l'objet lors de la reprise de la trame (gameplay ou editor en mode iddle)
	/// </summary>
	[AddComponentMenu("TypoStory/SceneBehaviour_ResetTransform")]
	public class SceneBehaviour_ResetTransform : SceneBehaviour
	{
		Vector3 positionSave;
		Quaternion rotationSave;
		Vector3 scaleSave;
		Transform parentSave;

		/// <summary>
		/// Captures the local pose and parent on the first start. Later starts reparent first, so
		/// the local values are applied in the original parent's space.
		/// </summary>
		protected override void OnStartScene ()
		{
			// On se souvient de la position du premier monstre
			if(FirstSceneStart)
			{
				parentSave = transform.parent;
				positionSave = transform.localPosition;
				rotationSave = transform.localRotation;
				scaleSave = transform.localScale;
			}
			// On reste le monstre a la position ou il était lors du premier lancement
			else
			{
				transform.parent = parentSave;
				transform.localPosition = positionSave;
				transform.localRotation = rotationSave;
				transform.localScale = scaleSave;
			}
		}
	}
}
