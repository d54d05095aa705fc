using UnityEngine;

namespace selsavio
{
	/// <summary>
	/// Caps the rendering height on high resolution devices; EffectiveScreenScaleDown tells how
	/// much the native resolution was reduced (1 when it was not).
	/// </summary>
	public class SetMaxScreenResolution_Mobile : MonoBehaviour
	{
		public static float EffectiveScreenScaleDown = 1.0f;
		public int maxScreenHeight = 1080;

		//------------------------------------------------------------------------
		void Awake()
		{
			EffectiveScreenScaleDown = 1.0f;
			if(Screen.height > maxScreenHeight)
			{
				EffectiveScreenScaleDown = (float)maxScreenHeight / Screen.height;
				Screen.SetResolution((int)(Screen.width * EffectiveScreenScaleDown), maxScreenHeight, true);
			}
		}
	}
}
