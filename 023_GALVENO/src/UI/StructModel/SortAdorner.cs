using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace GALVENO.UI.StructModel
{
	/// <summary>
	/// The arrow a list's column header shows while the list is sorted by that column: pointing up
	/// for ascending, down for descending, drawn at the header's right edge.
	/// </summary>
	public class SortAdorner : Adorner
	{
		private static readonly System.Windows.Media.Geometry AscGeometry = System.Windows.Media.Geometry.Parse("M 0 4 L 3.5 0 L 7 4 Z");
		private static readonly System.Windows.Media.Geometry DescGeometry = System.Windows.Media.Geometry.Parse("M 0 0 L 3.5 4 L 7 0 Z");

		public SortAdorner(UIElement element, ListSortDirection direction)
			: base(element)
		{
			this.Direction = direction;
		}

		public ListSortDirection Direction { get; private set; }

		protected override void OnRender(DrawingContext drawingContext)
		{
			base.OnRender(drawingContext);

			// A header narrower than the arrow and its margin shows no arrow.
			if (AdornedElement.RenderSize.Width < 20)
			{
				return;
			}

			TranslateTransform transform = new TranslateTransform(
				AdornedElement.RenderSize.Width - 15,
				(AdornedElement.RenderSize.Height - 5) / 2);
			drawingContext.PushTransform(transform);
			System.Windows.Media.Geometry geometry = Direction == ListSortDirection.Descending ? DescGeometry : AscGeometry;
			drawingContext.DrawGeometry(Brushes.Black, null, geometry);
			drawingContext.Pop();
		}
	}
}
