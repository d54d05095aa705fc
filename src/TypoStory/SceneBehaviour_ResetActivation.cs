using TypoStory;
using UnityEngine;

namespace TypoStory
{
	/// <summary>
	/// Reset l'actication de l'objet à son démarrage
	/// </summary>
	[AddComponentMenu("TypoStory/SceneBehaviour_ResetActivation")]
	public class SceneBehaviour_ResetActivation : SceneBehaviour 
	{
		bool activationSave;

		/// <summary>
		/// The first start records the active state. Every later scene start restores it.
		/// </summary>
		protected override void OnStartScene()
		{
			if(FirstSceneStart)
			{
				activationSave = gameObject.activeSelf;
			}
			else
			{
				gameObject.SetActive(activationSave);
			}
		}
	}
}
