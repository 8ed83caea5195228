using System.Windows;
using GALVENO.Graph2D;
using Xunit;

namespace Tests
{
	public class GraphFunctionTests
	{
		// 005's function of a graph: its box encloses the points as they are drawn, each value
		// scaled by the coefficient it was set with.
		[Fact]
		public void TheBoxOfAFunctionEnclosesItsPointsAsDrawn()
		{
			var function = new FunctionGraph2D();
			var first = new PointGraph2D();
			first.Set(0, 1, 2);
			var second = new PointGraph2D();
			second.Set(3, -2, 1);
			function.Points.Add(first);
			function.Points.Add(second);

			function.GetBoundingBox(out Rect box);

			Assert.Equal(new Rect(0, -2, 3, 4), box);
		}
	}
}
