using System;
using UnityEngine;

namespace selsavio
{
	/// <summary>
	/// Axis-aligned rectangle in local space, sized like a BoxCollider2D.
	/// </summary>
	public class gkRectangleShape : MonoBehaviour
	{
		[Serializable]
		public class Rectangle
		{
			public Vector2 Size = Vector2.one;
		}

		public Rectangle rectangle = new Rectangle();
	}
}
