using DRDModeler.DRDPlugIn;
using SyneLin.DRDesign.Data;
using Xunit;

namespace Tests
{
	public class DrdBarShapeTests
	{
		// The bar shape editor lists the bar's points with their offsets from the point before;
		// changing an offset moves the point, and the bar's shape keeps the new point.
		[Fact]
		public void BarShapeEditorMovesAPointByItsOffset()
		{
			var shape = new ReinfBarShapeData();
			shape.Points.Add(new BarPoint3D(1, 0, 0));
			shape.Points.Add(new BarPoint3D(2, 0, 1));

			var editor = new BarPolyline3DVM(shape, null);

			Assert.Equal(2, editor.Count);
			Assert.False(editor[0].IsDeletable);
			Assert.Equal(1, editor[1].RelZ);

			editor[1].RelX = 3;

			Assert.Equal(2, shape.Points.Count);
			Assert.Equal(4, shape.Points[1].X);
			Assert.Equal(1, shape.Points[1].Z);
		}
	}
}
