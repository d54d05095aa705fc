using TypoStory;
using UnityEngine;
using selsavio;

namespace TypoStory
{
	/// <summary>
	/// Ajoute 1 à SelectedIndex du composant Selector de l'objet à chaque enable.
	/// Le premier "Awake" positionne le index à 0.
	/// Premier "Enable" ignoré. Les autres incrémentent
	/// </summary>
	[AddComponentMenu("TypoStory/IncrementSelectorIndexOnEnable")]
	public class IncrementSelectorIndexOnEnable : MonoBehaviour 
	{
		ActivationSelector selector;
		bool firstActivation = true;

		/// <summary>
		/// In edit mode the selector is never fetched, so OnEnable there would dereference a null
		/// selector once firstActivation is spent.
		/// </summary>
		void Awake () 
		{
			if(Application.isPlaying == false)
				return;

			selector = GetComponent<ActivationSelector>();
			selector.SelectedIndex = 0;

		}

		/// <summary>
		/// The first enable follows Awake, which already set the index to 0. Every later enable
		/// advances it by one, with no wrap.
		/// </summary>
		void OnEnable()
		{
			// On ignore la première activation
			if(firstActivation)
				firstActivation = false;
			// On incrémente l'index
			else
				selector.SelectedIndex ++;
		}
	}
}
