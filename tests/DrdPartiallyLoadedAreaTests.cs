using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.DRDesign;
using Xunit;

namespace Tests
{
	public class DrdPartiallyLoadedAreaTests
	{
		private static IList<IPoint3D> Rectangle(double a, double b)
		{
			return new List<IPoint3D> { new Point3D(0, 0, 0), new Point3D(a, 0, 0), new Point3D(a, b, 0), new Point3D(0, b, 0) };
		}

		// The area a load spreads to: the loaded area times the root of the distribution area's ratio
		// to it (sqrt(0.16 / 0.04) = 2), less the opening; the factor is capped at 3 (sqrt(1.0 / 0.04) = 5).
		[Fact]
		public void AdvancedAreaGrowsWithTheDistributionAreaUpToThreeTimes()
		{
			Assert.Equal(0.07, new PartiallyLoadedArea3D(0.04, 0.16, 0.01, Rectangle(0.2, 0.2), Rectangle(0.4, 0.4)).GetAdvancedArea(), 12);
			Assert.Equal(0.11, new PartiallyLoadedArea3D(0.04, 1.0, 0.01, Rectangle(0.2, 0.2), Rectangle(1, 1)).GetAdvancedArea(), 12);
		}

		// The distribution area must be similar to the loaded one: both sides in the same ratio.
		[Fact]
		public void AreasAreSimilarWhenTheirSidesKeepOneRatio()
		{
			Assert.True(new PartiallyLoadedArea3D(2, 8, 0, Rectangle(2, 1), Rectangle(4, 2)).IsSimilarAreas());
			Assert.False(new PartiallyLoadedArea3D(2, 8, 0, Rectangle(2, 1), Rectangle(4, 1)).IsSimilarAreas());
		}
	}
}
