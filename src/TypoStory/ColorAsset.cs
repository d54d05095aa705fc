/*
 * Colour asset used by skins; it defaults to white at intensity 1.
 */
using UnityEngine;

namespace TypoStory
{
	//------------------------------------------------------------------------
	public class ColorAsset : ScriptableObject
	{
		public Color color = new Color(1, 1, 1);
		public float intensity = 1;
	}
}
