using UnityEngine;
using UnityEngine.UI;

namespace selsavio
{
	/// <summary>
	/// Joins the click of the object's UI Button to OnButtonEvent.
	/// </summary>
	public abstract class gkUIButtonHandler_OnClick : MonoBehaviour
	{
		protected abstract void OnButtonEvent();

		//------------------------------------------------------------------------
		void Awake()
		{
			GetComponent<Button>().onClick.AddListener(OnButtonEvent);
		}
	}
}
