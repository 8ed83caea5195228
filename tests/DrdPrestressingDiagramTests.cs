using System;
using System.Windows;
using CI.Geometry2D;
using SyneLin.DRDesign;
using Xunit;

namespace Tests
{
	public class DrdPrestressingDiagramTests
	{
		// A prestressing steel's stress-strain diagram (strain, stress in MPa): elastic to 1500 at 0.75 %,
		// then hardening to 1700 at 3.5 %.
		private static Polygon2D Diagram()
		{
			return new Polygon2D(new[] { new Point(-0.0075, -1500), new Point(0, 0), new Point(0.0075, 1500), new Point(0.035, 1700) });
		}

		// No vertex has the given yield stress, so the yield point is found by the 0.2 % offset line
		// (parallel to the elastic branch) crossing the hardening branch, and is added to the diagram.
		[Fact]
		public void YieldPointIsWhereTheOffsetLineCrossesTheHardeningBranch()
		{
			var diagram = PrestressingDiagram.CreatePrestressingDiagram(Diagram(), new Point(0, 1400));

			Point yield = diagram.YieldPointTension;

			double slope = 200.0 / 0.0275;
			double strain = (1500 - 0.0075 * slope + 0.002 * 200000) / (200000 - slope);
			Assert.Equal(strain, yield.X, 9);
			Assert.Equal(200000 * (strain - 0.002), yield.Y, 6);
			Assert.Equal(5, diagram.Diagram.Count);
			Assert.Equal(1500 + (0.02 - 0.0075) * slope, diagram.GetStressValue(0.02), 6);
			Assert.Equal(0.005, diagram.GetStrainValue(1000), 9);
		}

		// The compression branch's own 0.2 % point, added to the diagram below the origin, leaves the
		// tension yield point where the tension branch alone puts it.
		[Fact]
		public void CompressionBranchLeavesTheTensionYieldPoint()
		{
			var symmetric = new Polygon2D(new[] { new Point(-0.035, -1700), new Point(-0.0075, -1500), new Point(0, 0), new Point(0.0075, 1500), new Point(0.035, 1700) });

			Point yield = PrestressingDiagram.CreatePrestressingDiagram(symmetric, new Point(0, 1400)).YieldPointTension;

			Assert.Equal(PrestressingDiagram.CreatePrestressingDiagram(Diagram(), new Point(0, 1400)).YieldPointTension, yield);
		}

		// A diagram whose first branch has no strain (a vertical line) has no elastic slope to offset.
		[Fact]
		public void VerticalElasticBranchIsRefused()
		{
			var diagram = PrestressingDiagram.CreatePrestressingDiagram(new Polygon2D(new[] { new Point(0, 0), new Point(0, 1500), new Point(0.035, 1700) }), new Point(0, 1400));

			// The refusal is the diagram's own plain Exception, with its text-table entry as the message.
			var error = Assert.Throws<Exception>(() => diagram.YieldPointTension);
			Assert.Equal(CI.Geometry3D.TecnomImport.TextProvider.GetItems(58), error.Message);
		}
	}
}
