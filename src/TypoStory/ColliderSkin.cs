/*
 * Grows each 2D collider on the object outward by a margin from ColliderSkinManager, so touch
 * targets keep a fixed physical size on screen. Start caches the authored shapes once. Every
 * LateUpdate recomputes the margin and reapplies it only when it has changed, always offsetting
 * from the cached originals rather than the current shape, so growth never accumulates. Polygon
 * vertices are pushed along per-vertex outward directions, boxes and rectangle shapes gain the
 * margin on each side, and circles gain it on the radius.
 */
using UnityEngine;

namespace TypoStory
{
	public class ColliderSkin : MonoBehaviour
	{
		/// <summary>
		/// Reverses the direction vertices move; the unflipped direction is the left-hand
		/// perpendicular of the edges, which points outward only for clockwise outlines.
		/// </summary>
		public bool flipNormal;

		/// <summary>
		/// Per-object multiplier on the manager's skin size; 0 leaves the collider at its authored
		/// shape.
		/// </summary>
		public float skinScale = 1.0f;


		private PolygonCollider2D polygonCollider;
		private CircleCollider2D circleCollider;
		private BoxCollider2D boxCollider;
		private selsavio.gkRectangleShape rectangleShape;

		/// <summary>
		/// Authored polygon vertices, kept untouched so each update offsets from the original
		/// outline.
		/// </summary>
		private Vector2[] points;
		private Vector2[] newPoints;
		/// <summary>
		/// Average of the two adjacent edge normals, not renormalised: at a right-angle corner its
		/// length is about 0.707, so corners move less than the full skin size.
		/// </summary>
		private Vector2[] relaxationDirections;
		private Vector2 barycenter;

		private Vector2 boxSize;
		private float circleRadius;
		private Vector2 rectangleShapeSize;

		/// <summary>
		/// Skin size last applied, in local units; LateUpdate compares against it to skip frames
		/// where nothing changed.
		/// </summary>
		private float lastSkinSize;

		//------------------------------------------------------------------------
		float ScaleValue
		{
			// Uses the larger of the world x and y scales, so the local margin divided by it never
			// exceeds the requested world size on either axis.
			get
			{
				Vector3 newScale = transform.lossyScale;
				return Mathf.Max(newScale.x, newScale.y);
			}
		}

		//------------------------------------------------------------------------
		float SkinSize
		{
			get
			{
				float scale = ScaleValue;
				float newSkinSize = ColliderSkinManager.Instance.SkinSize * skinScale;
				// Converts the world margin to local space, e.g. a world margin of 0.2 with lossy
				// scale (2, 0.5) gives 0.1 local units; a zero or negative scale leaves the value
				// undivided.
				if(scale > 0)
				{
					newSkinSize /= scale;
				}

				return newSkinSize;
			}
		}

		//------------------------------------------------------------------------
		// Use this for initialization
		void Start()
		{
			// Originals must be cached before the first UpdateSkin, which reads them.
			GetColliders();
			UpdateSkin(SkinSize);
		}

		//------------------------------------------------------------------------
		void LateUpdate()
		{
			float newSkinSize = SkinSize;
			// Exact float comparison, so any change in camera, DPI or scale triggers a full
			// reapply.
			if(lastSkinSize != newSkinSize)
			{
				UpdateSkin(newSkinSize);
			}
		}

		//------------------------------------------------------------------------
		void GetColliders()
		{
			circleCollider = GetComponent<CircleCollider2D>();
			polygonCollider = GetComponent<PolygonCollider2D>();
			boxCollider = GetComponent<BoxCollider2D>();
			rectangleShape = GetComponent<selsavio.gkRectangleShape>();

			if(polygonCollider != null)
			{
				points = polygonCollider.points;

				relaxationDirections = new Vector2[points.Length];
				newPoints = new Vector2[points.Length];
				for (int i = 0; i < points.Length; i++)
				{
					// Neighbours wrap around, so the first vertex pairs with the last and the
					// outline is treated as closed.
					Vector2 pA = points[(i + points.Length - 1) % points.Length];
					Vector2 pB = points[(i)];
					Vector2 pC = points[(i + 1) % points.Length];

					Vector2 ab = pB - pA;
					Vector2 bc = pC - pB;
					// Left-hand perpendiculars of the incoming and outgoing edges, e.g. edges
					// (1,0) then (0,1) give normals (0,1) and (-1,0), averaged to (-0.5,0.5).
					Vector2 nabs = new Vector2(-ab.y, ab.x).normalized;
					Vector2 nbc = new Vector2(-bc.y, bc.x).normalized;
					Vector2 nbcG = (nabs + nbc) * 0.5f;

					if (flipNormal)
					{
						nbcG *= -1.0f;
					}

					// store relax
					if (nbcG == Vector2.zero)
						nbcG = ab.normalized;
					// When the two normals cancel because the outline doubles back here, the
					// vertex moves along its incoming edge instead.
					relaxationDirections[i] = nbcG;
				}
			}

			if(boxCollider != null)
			{
				boxSize = boxCollider.size;
			}
			if(circleCollider != null)
			{
				circleRadius = circleCollider.radius;
			}

			if(rectangleShape != null)
			{
				rectangleShapeSize = rectangleShape.rectangle.Size;
			}
		}

		//------------------------------------------------------------------------
		void UpdateSkin(float skinSize)
		{
			// Recorded first so LateUpdate treats this value as applied.
			lastSkinSize = skinSize;

			// update polygon
			if(polygonCollider != null && points.Length > 0)
			{
				for (int i = 0; i < points.Length; i++)
				{
					newPoints[i] = points[i] + relaxationDirections[i]*skinSize;
				}

				polygonCollider.points = newPoints;

			}

			// update box collider
			if(boxCollider != null)
			{
				// Box size is full width, so the margin is added once per side, e.g. size (1,2)
				// with skin 0.1 becomes (1.2,2.2).
				boxCollider.size = boxSize + new Vector2(skinSize*2.0f, skinSize*2.0f);
			}

			if(circleCollider != null)
			{
				// A radius needs the margin only once.
				circleCollider.radius = circleRadius + skinSize;
			}

			if(rectangleShape != null)
			{
				rectangleShape.rectangle.Size = rectangleShapeSize + new Vector2(skinSize*2.0f, skinSize*2.0f);
			}
		}
	}
}
