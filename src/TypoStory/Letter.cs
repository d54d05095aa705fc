using UnityEngine;

namespace TypoStory
{
	/// <summary>
	/// Lettre du puzzle
	/// </summary>
	[AddComponentMenu("TypoStory/Letter")]
	public class Letter : MonoBehaviour
	{
		/// <summary>
		/// Area of the collider's bounds in world units; the smallest collider is tried first.
		/// </summary>
		public static float GetArea(Collider2D collider)
		{
			Vector3 size = collider.bounds.size;
			return size.x * size.y;
		}
	}
}
