using System;
using System.Linq;
using CI.SceneDrw2D;
using SyneLin.DRDesignPresenter;
using Xunit;

namespace Tests
{
	public class DrdSupportSymbolTests
	{
		// A wall's edge support that takes pressure only is drawn as one hatched edge: a base line
		// as wide as the support and ticks at 45 degrees, the last one cut at the edge's end.
		[Fact]
		public void PressureOnlyEdgeSupportIsAHatchedLineOfTheSupportsWidth()
		{
			Scene2D symbol = new DRSupport2DPresenter().SuppRzY(Scene2D.CreatePen(), 0.9, 1, pressureOnlyY: true);

			var edge = (Scene2D.BlockInsert)symbol.Items.Single();
			var lines = edge.Block.Items.Cast<Scene2D.LineItem>().ToList();
			var ticks = lines.Skip(1).ToList();

			Assert.Equal(0.9, Math.Abs(lines[0].End.X - lines[0].Begin.X), 10);
			Assert.Equal(4, ticks.Count);
			Assert.All(ticks, t => Assert.Equal(Math.Abs(t.End.X - t.Begin.X), Math.Abs(t.End.Y - t.Begin.Y), 10));
			Assert.Equal(-0.45, ticks.Min(t => Math.Min(t.Begin.X, t.End.X)), 10);
			Assert.Equal(0.15, Math.Abs(ticks[3].End.X - ticks[3].Begin.X), 10);
		}
	}
}
