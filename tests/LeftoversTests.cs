using System.Linq;
using System.Windows;
using CI.Common;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry2D.Methods;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using SyneLin.WsBase.Settings;
using Xunit;

namespace Tests
{
	public class LeftoversTests
	{
		private static IPolyLine2D Rectangle(double x0, double y0, double x1, double y1)
		{
			var polyline = new PolyLine2D { StartPoint = new Point(x0, y0) };
			polyline.Segments.Add(new LineSegment2D(new Point(x1, y0)));
			polyline.Segments.Add(new LineSegment2D(new Point(x1, y1)));
			polyline.Segments.Add(new LineSegment2D(new Point(x0, y1)));
			polyline.Close();
			return polyline;
		}

		// The stirrup picture grows a 400 x 200 contour by the section bound offset 10: the outline
		// moves out to -10..410 x -10..210 with sharp corners, and an opening of 100..300 x 50..150
		// moves in to 110..290 x 60..140. Shrunk by 150, the 200 high contour vanishes: no region.
		[Fact]
		public void CreateRegionGrowsTheContourByTheOffset()
		{
			IRegion2D contour = Rectangle(0, 0, 400, 200).ToRegion();
			contour.Openings.Add(Rectangle(100, 50, 300, 150));

			IRegion2D grown = Regions2D.CreateRegion(contour, 10);

			Assert.Equal(new Rect(-10, -10, 420, 220), Round(grown.OuterProfile.Bounds));
			Assert.True(grown.OuterProfile.IsClosed);
			Assert.Equal(4, grown.OuterProfile.Segments.Count);
			Assert.Single(grown.Openings);
			Assert.Equal(new Rect(110, 60, 180, 80), Round(grown.Openings[0].Bounds));
			Assert.Null(Regions2D.CreateRegion(contour, -150));
		}

		private static Rect Round(Rect r) => new Rect(System.Math.Round(r.X, 6), System.Math.Round(r.Y, 6), System.Math.Round(r.Width, 6), System.Math.Round(r.Height, 6));

		// The model keeps one dictionary of result classes: the first reader makes it, a later one
		// finds it, and the class the default generator stores as RCSLSChar is the one the
		// concrete check reads as SLSChar. A kind with no class gives null.
		[Fact]
		public void ResultClassesAreFoundByKindInTheModelsDictionary()
		{
			var model = new StructuralModel();
			IResultClass resultClass = model.LoadingFactory.CreateResultClass();
			resultClass.Name = "All SLS Char";
			new ResultClassProviderData(model).GetResultClassProviderDictionary().DictResultClass.Add(TypeResultsClass.RCSLSChar, resultClass);

			var data = new ResultClassProviderData(model);

			Assert.Single(model.ContainerStorage.GetContainer<IResultClassProviderDictionary>());
			Assert.Same(resultClass, data.GetResultsClass(TypeResultsClass.SLSChar));
			Assert.Null(data.GetResultsClass(TypeResultsClass.DesignRatio));
		}

		// The connection module offers each design code once, under the program's own code: the
		// AISC code is the American one, and the old Canadian code stands beside the current one.
		[Fact]
		public void ConnectionFilterOffersEachDesignCodeOnce()
		{
			var codes = DesignCodeFilterFactory.CreateFilterForConnection();

			Assert.Equal(8, codes.Distinct().Count());
			Assert.Equal(GALVENO.CountryCode.American, codes[0]);
			Assert.Contains(GALVENO.CountryCode.Canada, codes);
		}
	}
}
