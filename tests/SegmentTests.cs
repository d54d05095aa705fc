/*
 * Checks gkSegment2DUtility.SegmentIntersectsSegment on crossing, touching, apart and collinear
 * pairs given as raw coordinates.
 */
using selsavio;
using UnityEngine;
using Xunit;

public class SegmentTests
{
	static bool Cross(float ax, float ay, float bx, float by, float cx, float cy, float dx, float dy)
	{
		return gkSegment2DUtility.SegmentIntersectsSegment(new Vector2(ax, ay), new Vector2(bx, by), new Vector2(cx, cy), new Vector2(dx, dy));
	}

	[Fact]
	public void SegmentsCrossTouchOrStayApart()
	{
		Assert.True(Cross(0, 0, 2, 2, 0, 2, 2, 0));
		// Sharing only the endpoint (1,1) still counts as crossing.
		Assert.True(Cross(0, 0, 1, 1, 1, 1, 2, 0));
		Assert.False(Cross(0, 0, 1, 1, 3, 0, 2, 1));
		Assert.False(Cross(0, 0, 2, 0, 0, 1, 2, 1));
	}

	[Fact]
	public void CollinearSegmentsCrossOnlyWhereTheyOverlap()
	{
		Assert.True(Cross(0, 0, 2, 2, 1, 1, 3, 3));
		// The vertical segments share y from 1 to 2, so they count; the next two collinear pairs
		// leave a gap and do not.
		Assert.True(Cross(0, 0, 0, 2, 0, 1, 0, 5));
		Assert.False(Cross(0, 0, 1, 1, 2, 2, 3, 3));
		Assert.False(Cross(0, 0, 0, 1, 0, 2, 0, 3));
	}
}
