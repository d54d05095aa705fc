using UnityEngine;

namespace selsavio
{
	public static class Quality
	{
		/// <summary>
		/// The lowest quality level is in use.
		/// </summary>
		public static bool VeryLowEnd
		{
			get { return QualitySettings.GetQualityLevel() == 0; }
		}
	}
}
