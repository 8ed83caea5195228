using System.Reflection;
using System.Windows;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Geometry;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using Xunit;

namespace Tests
{
	public class OpeningShapeTests
	{
		// Shifting the section to its centre of gravity from the opening editor moves the other openings'
		// points; a rectangle's and a circle's offsets, which their editors rebuild them from, move with them.
		// (The shift is the editor's ShiftShape command behind a WPF confirmation box, which Mono can't load,
		// so the confirmed step is called directly.)
		[Fact]
		public void ShiftToCentreOfGravityMovesOpeningOffsetsWithTheirPoints()
		{
			var outline = new PolyLine2D(new Polygon2D(new[] { new Point(-0.2, -0.3), new Point(0.2, -0.3), new Point(0.2, 0.3), new Point(-0.2, 0.3) }));
			outline.Close();
			var region = new Region2D(outline);
			region.Openings.Add(new RectanglePoly(0.1, 0.1, 0.1, 0.1));
			region.Openings.Add(new ShapeOPoly(0.05, -0.1, -0.15));
			var section = new CrossSection { Id = 1 };
			section.Components.Add(new CssComponent(region, null));

			var editor = new OpeningGeneralShapeVM(section, 0.02, null);
			typeof(OpeningGeneralShapeVM).GetMethod("ShiftShapeToCentreOfGravity", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, null);

			var openings = editor.CrossSectionClone.Components.Items[0].Geometry.Openings;
			var rect = (RectanglePoly)openings[0];
			var circle = (ShapeOPoly)openings[1];
			Assert.NotEqual(0.05, rect.StartPoint.X, 6);
			Assert.Equal(rect.StartPoint.X - 0.05, rect.OffsetY - 0.1, 9);
			Assert.Equal(rect.StartPoint.Y - 0.05, rect.OffsetZ - 0.1, 9);
			Assert.Equal(circle.StartPoint.X - new ShapeOPoly(0.05, -0.1, -0.15).StartPoint.X, circle.OffsetY + 0.1, 9);
			Assert.Equal(circle.StartPoint.Y - new ShapeOPoly(0.05, -0.1, -0.15).StartPoint.Y, circle.OffsetZ + 0.15, 9);
		}

		// A section's opening row (as the components list makes one for each opening) edits a copy of the
		// section without that opening: the section keeps its opening and area, 0.4 x 0.6 - 0.1 x 0.1, and
		// the copy its rectangle (the copy shared the section's regions, so the row took the opening out of
		// the section itself and its area grew to 0.24).
		[Fact]
		public void OpeningRowLeavesTheSectionItsOpening()
		{
			var region = new Rectangle2D(0.4, 0.6);
			region.Openings.Add(new RectanglePoly(0.1, 0.1, 0.1, 0.1));
			var section = new CrossSection { Id = 1 };
			section.Components.Add(new CssComponent(region, null));

			var row = new CssOpeningViewModel(section, region.Openings[0], 1, 0.02);

			section.RecalcCharacteristic = true;
			Assert.Equal(0.23, section.CssCharact.A, 9);
			Assert.IsType<Rectangle2D>(row.Opening.CrossSectionClone.Components.Items[0].Geometry);
		}
	}
}
