using System.Linq;
using System.Windows;
using CI.Geometry2D;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.Services.Concrete.ReinforcedSection;
using Xunit;

namespace Tests
{
	public class ReinfBarPlacementTests
	{
		// The long-reinforcement editor's in-line layer: its bars run between two points given from
		// vertices of the section's outline, and moving the begin point lays them out again. A point
		// given from an opening's vertex names the opening by its number from 1, as the editor shows it.
		[Fact]
		public void LayerInLineFromOutlineVerticesFollowsItsBeginPoint()
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			var reinf = (ReinfSection)project.Sections.Single().ReinfSection;
			var component = reinf.CrossSection.Components.Single();
			Point v0 = component.Geometry.Outline.StartPoint, v1 = component.Geometry.Outline.Segments[0].EndPoint;
			var material = project.ProjectDataConcrete.DefaultReinforcementMaterial;
			var pos = new BarTypePosLayerInLine(new ReinfSectPointCssVert(component.Id, -1, 0, new Point(0.05, 0.05)), new ReinfSectPointCssVert(component.Id, -1, 1, new Point(-0.05, 0.05)));
			var layer = new ReinfBarsGroupUniform(pos, 0.02, material, reinf, 1);
			reinf.LongReinf.Groups.Add(layer);
			for (int i = 0; i < 3; i++)
			{
				layer.Bars.Add(new ReinfBarInGroup(0.02, material, reinf));
			}

			Assert.Equal(v0.X + 0.05, layer.Bars[0].CentrePoint.X, 9);
			Assert.Equal(v1.X - 0.05, layer.Bars[2].CentrePoint.X, 9);
			Assert.Equal((v0.Y + v1.Y) / 2 + 0.05, layer.Bars[1].CentrePoint.Y, 9);

			((ReinfSectPointCssVert)pos.BegPoint).InpPoint = new Point(0.1, 0.06);
			layer.AddChangeInpPosDataEvent();
			Assert.Equal(v0.X + 0.1, layer.Bars[0].CentrePoint.X, 9);
			Assert.Equal(v0.Y + 0.06, layer.Bars[0].CentrePoint.Y, 9);

			var hole = new PolyLine2D(new Polygon2D(new[] { new Point(-0.05, -0.05), new Point(0.05, -0.05), new Point(0.05, 0.05), new Point(-0.05, -0.05) }));
			component.SetGeometry(new Region2D(component.Geometry.Outline, new[] { hole }));
			Assert.Equal(-0.04, new ReinfSectPointCssVert(component.Id, 1, 0, new Point(0.01, 0)) { Section = reinf }.OutPoint.X, 9);
			Assert.Equal(v0.X + 0.01, new ReinfSectPointCssVert(component.Id, 0, 0, new Point(0.01, 0)) { Section = reinf }.OutPoint.X, 9);
		}

		// A uniform row of tendon ducts laid along a section edge at its edge, left and right covers
		// (to the ducts' surface); a new number of ducts lays the row out again.
		[Fact]
		public void TendonDuctRowOnEdgeKeepsItsCoversWhenItsCountChanges()
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			var reinf = (ReinfSection)project.Sections.Single().ReinfSection;
			var component = reinf.CrossSection.Components.Single();
			Point v0 = component.Geometry.Outline.StartPoint, v1 = component.Geometry.Outline.Segments[0].EndPoint;
			var pos = new BarTypePosLayerOnCssEdgeInclCover(component.Id, 0, 0.04, 0.05, 0.06, false, false);
			var layer = new TendonDuctLayerUniform(pos, 0.02, MaterialDuct.Steel, reinf);
			reinf.LongReinf.Groups.Add(layer);
			layer.NumberOfBars = 3;

			Assert.Equal(3, layer.Bars.Count);
			Assert.Equal(v0.X + 0.06, layer.Bars[0].CentrePoint.X, 9);
			Assert.Equal(v0.Y + 0.05, layer.Bars[0].CentrePoint.Y, 9);
			Assert.Equal(v1.X - 0.07, layer.Bars[2].CentrePoint.X, 9);
			Assert.Equal((v0.X + 0.06 + v1.X - 0.07) / 2, layer.Bars[1].CentrePoint.X, 9);

			layer.NumberOfBars = 2;
			Assert.Equal(v1.X - 0.07, layer.Bars[1].CentrePoint.X, 9);
		}
	}
}
