using System.Linq;
using System.Windows;
using GALVENO.UI.Concrete.ServicePoint;
using Xunit;

namespace Tests
{
	// The stirrup creator's form (105). Its reading of a file's text goes through the unit
	// converters, which are WPF value converters and don't load under Mono; these tests take the
	// outline from points as the form's grid sets them.
	public class StirrupCreatorTests
	{
		// The stirrup's outline is the open polyline through its points, moved by the start point.
		[Fact]
		public void OutlineRunsThroughThePointsFromTheStartPoint()
		{
			var vm = new StirrupCreatorVMData(null, null, 0.0, d => null);
			vm.SetPoints(new[] { new Point(0, 0), new Point(0.3, 0), new Point(0.3, 0.5), new Point(0, 0.5) });
			vm.CoordStartPoint = new Point(-0.15, -0.25);

			var outline = vm.Geometry;

			Assert.Equal(new Point(-0.15, -0.25), outline.StartPoint);
			Assert.Equal(3, outline.Segments.Count);
			Assert.Equal(new Point(-0.15, 0.25), outline.Segments.Last().EndPoint);
			Assert.False(outline.IsClosed);
		}
	}
}
