using System.Windows;
using CI.Common;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using Xunit;

namespace Tests
{
	public class ConcreteTests2
	{
		// The result chapters show a combination's forces recalculated to the section's reference
		// point: N, Qy and Qz stay, and the moments take in their eccentricity about the point; the
		// reverse move gives the forces back, and no reference point gives nothing to show. The
		// overall check table's row shows its check's forces at the point alike.
		[Fact]
		public void ForcesAreRecalculatedToTheReferencePoint()
		{
			var fd = new InternalForce(-100e3, 10e3, 20e3, 1e3, 50e3, 5e3);
			InternalForce moved = ForceHelper.Move(fd, new Point(0.1, 0.2));

			Assert.Equal(-100e3, moved.N);
			Assert.Equal(20e3, moved.Qz);
			Assert.Equal(70e3, moved.My, 6);
			Assert.Equal(-5e3, moved.Mz, 6);
			Assert.Equal(1e3, moved.Mx, 6);
			Assert.Equal(50e3, moved.Move(0.1, 0.2).My, 6);
			Assert.Null(ForceHelper.Move(fd, new Point(0, 0)));
			var row = new GALVENO.ConcServicePresentation.Presenters.OneOverallLine(new GALVENO.Services.Concrete.ServicePoint.Results.ResOneCombiBase { Fd = fd }, new Point(0.1, 0.2));
			Assert.Equal(70e3, row.Myed.Value, 6);
			Assert.Equal(-5e3, row.Mzed.Value, 6);
		}
	}
}
