using PrideZa.ConnectionCheck.CodeSpecificCalculations.EN;
using PrideZa.ConnectionCheck.Detailing;
using Xunit;

namespace Tests
{
	public class ConnectionTests
	{
		// The EN weld detailing limits take the smallest fillet leg from the thickest connected
		// part: up to 7 mm 3 mm, up to 10 mm 4 mm, up to 15 mm 5 mm, thicker 6 mm.
		[Fact]
		public void EnMinimumWeldLegFollowsThickestConnectedPart()
		{
			var constraints = new DetailingConstraintsEN();

			Assert.Equal(0.004, constraints.GetWeldMinLegSize(new WeldDetailingData { ConnPartsMinThickness = 0.005, ConnPartsMaxThickness = 0.010 }));
			Assert.Equal(0.006, constraints.GetWeldMinLegSize(new WeldDetailingData { ConnPartsMinThickness = 0.005, ConnPartsMaxThickness = 0.020 }));
		}
	}
}
