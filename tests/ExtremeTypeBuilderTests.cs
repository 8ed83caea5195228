using GALVENO.Concrete.SingleCheckProject.Builder;
using Xunit;

namespace Tests
{
	public class ExtremeTypeBuilderTests
	{
		// Ranking a member's combination forces for its least My within a range of positions: the
		// more negative moment ranks first, a force with no position (-1) counts anywhere, and a
		// force outside the range is never ranked against another. The range is read on the position
		// of My (code value one), not on that of Mz (code value two, here outside the range).
		[Fact]
		public void ForcesAreRankedForTheExtremeWithinItsRange()
		{
			var builder = new ExtremeTypeBuilder(ExtremeType1D.MinMy, 1.0, 3.0);
			var hogging = Force(-120e3, 2.0);
			var lessHogging = Force(-80e3, -1);
			var outside = Force(-500e3, 5.0);

			Assert.Equal(1, builder.Compare((IInternalForce1DExtreme)hogging, lessHogging));
			Assert.Equal(-1, builder.Compare((IInternalForce1DExtreme)lessHogging, hogging));
			Assert.Equal(0, builder.Compare((IInternalForce1DExtreme)outside, hogging));
		}

		private static CheckCombiInternalForces1D Force(double my, double position)
		{
			return new CheckCombiInternalForces1D(null, null, 0, 0, 0, 0, my, 0, null) { CodeValueOne = position, CodeValueTwo = position == -1 ? -1 : 9.0 };
		}
	}
}
