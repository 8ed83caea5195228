using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using GALVENO.Concrete.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The checked points (fibres) of a section's results: those of one kind of component, and the
	/// two that lie farthest apart along a direction.
	/// </summary>
	public static class ExtremeResultsOnCSSExtensions
	{
		/// <summary>
		/// Gets the checked points of the components of the given kind: a component's fibres where
		/// it has them, else the component's own point.
		/// </summary>
		public static IEnumerable<IResultCheckPoint> SelectedEps<T>(this IExtremeResultsOnCSS results) where T : IResultComponentBase
		{
			return results.ComponentResults.OfType<T>().SelectMany(c => c.Eps ?? new List<IResultCheckPoint> { c });
		}

		/// <summary>Gets the concrete fibre lying farthest along the normal (the greatest projection on it).</summary>
		public static IResultCheckPoint Eps1(this IExtremeResultsOnCSS results, IdaComPoint2D normal)
		{
			return results.SelectedEps<IResultPolygonComponent>().OrderByDescending(p => Projection(p, normal)).FirstOrDefault();
		}

		/// <summary>Gets the concrete fibre lying farthest against the normal (the least projection on it).</summary>
		public static IResultCheckPoint Eps2(this IExtremeResultsOnCSS results, IdaComPoint2D normal)
		{
			return results.SelectedEps<IResultPolygonComponent>().OrderBy(p => Projection(p, normal)).FirstOrDefault();
		}

		private static double Projection(IResultCheckPoint point, IdaComPoint2D normal)
		{
			return point.Point2D.X * normal.X + point.Point2D.Y * normal.Y;
		}
	}
}
