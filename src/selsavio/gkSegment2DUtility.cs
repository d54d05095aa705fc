using UnityEngine;

namespace selsavio
{
	/// <summary>
	/// Segments are closed: touching at an endpoint counts as crossing, since both parameters are
	/// tested inclusively against 0 and 1. Collinear segments cross where they overlap.
	/// </summary>
	public static class gkSegment2DUtility
	{
		////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// 线段判定
		/// </summary>
		public static bool SegmentIntersectsSegment(Vector2 segmentA_begin, Vector2 segmentA_end, Vector2 segmentB_begin, Vector2 segmentB_end)
		{
			/*
             * 如果分母等0, 则表示线段共线或者平行
             */
			float uxA = ((segmentA_end.x - segmentA_begin.x) * (segmentB_end.y - segmentB_begin.y))
						-   ((segmentA_end.y - segmentA_begin.y) * (segmentB_end.x - segmentB_begin.x));
			float uxB = ((segmentA_begin.y - segmentB_begin.y) * (segmentB_end.x - segmentB_begin.x))
						- ((segmentA_begin.x - segmentB_begin.x) * (segmentB_end.y - segmentB_begin.y));
			float uxC = ((segmentA_begin.y - segmentB_begin.y) * (segmentA_end.x - segmentA_begin.x))
						- ((segmentA_begin.x - segmentB_begin.x) * (segmentA_end.y - segmentA_begin.y));
			if (uxA == 0)
			{
				// Parallel ones return false; collinear ones cross when their extents overlap on
				// both axes.
				return uxB == 0 && uxC == 0
					&& Mathf.Max(Mathf.Min(segmentA_begin.x, segmentA_end.x), Mathf.Min(segmentB_begin.x, segmentB_end.x))
						<= Mathf.Min(Mathf.Max(segmentA_begin.x, segmentA_end.x), Mathf.Max(segmentB_begin.x, segmentB_end.x))
					&& Mathf.Max(Mathf.Min(segmentA_begin.y, segmentA_end.y), Mathf.Min(segmentB_begin.y, segmentB_end.y))
						<= Mathf.Min(Mathf.Max(segmentA_begin.y, segmentA_end.y), Mathf.Max(segmentB_begin.y, segmentB_end.y));
			}
			else
			{
				float ua = uxB / uxA;
				float ub = uxC / uxA;
				// Both parameters must lie in [0,1]; e.g. crossing at the midpoints gives ua = ub
				// = 0.5.
				return ((ua >= 0 && ua <= 1) && (ub >= 0 && ub <= 1));
			}
		}
	}
}
