using UnityEngine;

namespace selsavio
{
	/// <summary>
	/// Only the child at SelectedIndex is active; an index past the children leaves none active.
	/// </summary>
	public class ActivationSelector : MonoBehaviour
	{
		[SerializeField]
		int selectedIndex;

		//------------------------------------------------------------------------
		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				selectedIndex = value;
				UpdateActivation();
			}
		}

		//------------------------------------------------------------------------
		/// <summary>
		/// Deactivates every child first, so the selected one gets a fresh OnEnable.
		/// </summary>
		public void ForceReset()
		{
			for(int i = 0; i < transform.childCount; i++)
				transform.GetChild(i).gameObject.SetActive(false);
			UpdateActivation();
		}

		//------------------------------------------------------------------------
		void UpdateActivation()
		{
			for(int i = 0; i < transform.childCount; i++)
				transform.GetChild(i).gameObject.SetActive(i == selectedIndex);
		}
	}
}
