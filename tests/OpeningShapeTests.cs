using System.Reflection;
using System.Windows;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Geometry;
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
		}
	}
}
