using System;

namespace TypoStory
{
	public static class SkinManager
	{
		/// <summary>
		/// Base of the skins (InterludeSkin).
		/// </summary>
		[Serializable]
		public class Skin
		{
		}
	}
}
